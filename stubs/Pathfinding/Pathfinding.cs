// Stand-in for A* Pathfinding: AIPath walks straight toward its target; Path and Guid as the scripts use them.
using UnityEngine;

public class AIPath : MonoBehaviour
{
    public Transform target;
    public bool canMove = true;
    public float speed = 3;

    void Update()
    {
        if (canMove && target != null)
            transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
    }
}

namespace Pathfinding
{
    public class Path
    {
        public Path next;
    }
}

namespace Pathfinding.Util
{
    public static class Guid
    {
        public static System.Guid NewGuid() { return System.Guid.NewGuid(); }
    }
}
