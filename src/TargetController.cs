/*
 * Keeps a single target marker parked far away at (1000,1000,1000), spinning about z, and moves it
 * half a unit above a given point on Spawn.
 */
using UnityEngine;

public class TargetController : MonoBehaviour {
	public static TargetController Instance;
	private Transform _cachedTransform;
	private Vector3 _rotation = new Vector3( 90, 0, 0);

	void Awake() {
		Instance = this;
	}

	// Use this for initialization
	void Start() {
		_cachedTransform = transform;
		_cachedTransform.position = new Vector3( 1000, 1000, 1000 );
	}
	
	// Update is called once per frame
	void Update() {
		// Turns 90 degrees per second around z while x stays at 90.
		_rotation.z += 90*Time.deltaTime;
		_cachedTransform.eulerAngles = _rotation;
	}

	public void Spawn( Vector3 position ) {
		position.y += 0.5f;
		_cachedTransform.position = position;
	}

	public void Remove() {
		_cachedTransform.position = new Vector3( 1000, 1000, 1000 );
	}
}
