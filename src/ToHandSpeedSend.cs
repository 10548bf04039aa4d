/*
 * Sets the hand animator's "speed" parameter each frame from how far the tap controller's
 * transform moved since the previous frame.
 */
using UnityEngine;

public class ToHandSpeedSend : MonoBehaviour
{
    public Animator HandAnimator;
    public TapController TapContrall;

    Vector3 _prevPos;
    float _maxSpeed;
    // Use this for initialization
    void Start()
    {
        _maxSpeed = TapContrall.kMovementSpeed;
        _prevPos = TapContrall.transform.position;
    }

    // Update is called once per frame
    void Update()
    {

        Vector3 currentPos = TapContrall.transform.position;
        // Distance per second: moving 0.02 units in a 0.02 s frame gives 1, which is not below 1,
        // so the movement speed is used.
        float speed = (currentPos - _prevPos).magnitude / Time.deltaTime;
        if(speed < 1)
        {
            HandAnimator.SetFloat("speed", 1f);
        }
        else
        {
            HandAnimator.SetFloat("speed", TapContrall.kMovementSpeed);
        }
        // Lets the next frame measure only its own movement.
        _prevPos = currentPos;

    }

}
