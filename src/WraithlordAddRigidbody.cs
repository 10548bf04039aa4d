/*
 * AddRigidbody enables each listed bone's collider and attaches a Rigidbody; RemoveRigidbody then
 * makes those bodies kinematic.
 */
using UnityEngine;

public class WraithlordAddRigidbody : MonoBehaviour
{
    public GameObject[] Bones;

    public void AddRigidbody()
    {

        foreach (var item in Bones)
        {
            item.collider.enabled = true;
            item.AddComponent<Rigidbody>();
        }
    }

    public void RemoveRigidbody()
    {
        foreach (var item in Bones)
        {
            item.rigidbody.isKinematic = true;
        }
    }

}
