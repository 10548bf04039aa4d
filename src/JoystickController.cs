/*
 * Drives a CharacterController from two Joystick controls. The rotation stick turns this object
 * left and right and tilts the main camera up and down within limits. The move stick walks it at a
 * constant speed relative to its facing.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class JoystickController : MonoBehaviour
{


    public Joystick MoveJoystick;

    public Joystick RotationJoystick;

    private CharacterController _characterController;

    public float MovementSpeed = 3.0f;

    public float RotationSpeed = 3.0f;

    // Use this for initialization
	void Start () {
        _characterController = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update ()
	{

	    if (RotationJoystick.IsPressed)
	    {
	        // Touch delta is scaled by 6 before RotationSpeed and frame time are applied.
	        var vect = RotationJoystick.delta*6;
	        transform.Rotate(0f, RotationSpeed*Time.deltaTime*vect.x, 0f);
	        if (Camera.main.transform.localEulerAngles.x <= 180f)
	        {
	            Camera.main.transform.Rotate(-1*RotationSpeed * Time.deltaTime * vect.y, 0f, 0f);
	        }
	        else if (Camera.main.transform.localEulerAngles.x > 180f)
	        {
                Camera.main.transform.Rotate(-1 * RotationSpeed * Time.deltaTime * vect.y, 0f, 0f);
	        }

	        // Local Euler angles run from 0 to 360, so values at or above 180 mean the camera
	        // tilts up. Pitch is kept between 355 (5 degrees up) and 15 degrees down, and the
	        // reset also zeroes the camera's local y and z angles.
	        if (Camera.main.transform.localEulerAngles.x >= 180f)
	        {
	            if (Camera.main.transform.localEulerAngles.x < 355f)
	            {
	                Camera.main.transform.localEulerAngles = new Vector3(355f, 0, 0);
	            }
	            
	        }

	        if (Camera.main.transform.localEulerAngles.x < 180f)
	        {
	            if (Camera.main.transform.localEulerAngles.x > 15f)
	            {
	                Camera.main.transform.localEulerAngles = new Vector3(15f, 0, 0);
	            }

	        }

	    }

        Vector3 forward = new Vector3(MoveJoystick.position.x, 0, MoveJoystick.position.y);
        // Normalizing gives full speed for any stick deflection: (0.3, 0.4) becomes (0.6, 0, 0.8),
        // and with a MovementSpeed of 3 the speed is 3 per second. A centred stick gives no
        // movement.
        forward.Normalize();
        // перевод направления из локальных координат в мировые
        forward = transform.TransformDirection(forward);
        forward *= MovementSpeed;

        _characterController.Move(forward * Time.deltaTime);
	}
}
