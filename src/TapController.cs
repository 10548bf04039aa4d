using UnityEngine;

/// <summary>
/// Tap to walk: a tap on the ground marks a target and the player walks there.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class TapController : MonoBehaviour
{
    public float kMovementSpeed = 2;

    /// <summary>
    /// Step phase in radians while walking (0 to 2 PI, one step per turn); exactly 0 when standing.
    /// </summary>
    public float timer;

    private const float StepLength = 1f;
    private const float ArriveDistance = 0.1f;

    private CharacterController _controller;
    private Vector3 _target;
    private bool _walking;

    void Start()
    {
        _controller = GetComponent<CharacterController>();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            var ground = new Plane(Vector3.up, Vector3.zero);
            float distance;
            if (ground.Raycast(ray, out distance))
            {
                _target = ray.GetPoint(distance);
                TargetController.Instance.Spawn(_target);
                _walking = true;
            }
        }

        if (!_walking)
        {
            return;
        }

        Vector3 offset = _target - transform.position;
        offset.y = 0;
        if (offset.magnitude < ArriveDistance)
        {
            _walking = false;
            timer = 0;
            TargetController.Instance.Remove();
            return;
        }

        Vector3 move = Vector3.ClampMagnitude(offset, kMovementSpeed * Time.deltaTime);
        _controller.Move(move);

        timer += 2 * Mathf.PI * move.magnitude / StepLength;
        if (timer > 2 * Mathf.PI)
        {
            timer -= 2 * Mathf.PI;
        }
    }
}
