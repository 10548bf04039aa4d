/*
 * Makes this object's rotation trail the main camera's rotation, easing toward it each frame.
 */
using UnityEngine;

public class SmoothRotation : MonoBehaviour {
	private Quaternion _currentRotation;
	public Transform CachedTransform;
	private Transform _cameraTransform;
	public float RotaionFriction = 0.1f;

	// Use this for initialization
	void Start() {
		CachedTransform = transform;
		_cameraTransform = Camera.main.transform;
		_currentRotation = CachedTransform.rotation;
	}

	// Update is called once per frame
	void LateUpdate() {
		// Running in LateUpdate follows the camera's final rotation for this frame. With friction
		// 0.1 at 60 fps, t is about 0.17; Slerp clamps t at 1, so a friction at or below deltaTime
		// snaps straight to the camera.
		_currentRotation = Quaternion.Slerp( _currentRotation, _cameraTransform.rotation, Time.deltaTime/RotaionFriction );
		CachedTransform.rotation = _currentRotation;
	}
}
