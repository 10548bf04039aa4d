/*
 * Two plain property holders with no behaviour, bundling several values, such as state, sound and
 * damage or a transform, into one object.
 */
using UnityEngine;

public class EnableObjectParameters
{
    public bool State { get; set; }
    public AudioClip AudioClip { get; set; }
    public bool ForceLook { get; set; }
    public bool NeedChangeState { get; set; }
    public float Damage { get; set; }
    public float StartDamage { get; set; }
}

public class SpawnSlenderParametres
{
    public Transform Transform { get; set; }
    public bool ForceLook { get; set; }
}
