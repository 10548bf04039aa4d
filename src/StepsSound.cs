/*
 * Plays footstep sounds driven by the timer phase read from TapController, alternating legs.
 */
using UnityEngine;

public class StepsSound : MonoBehaviour {
    public TapController TapCont;
    public float angleRadian;
    public AudioClip LeftLeg;
    public AudioClip RigthLeg;
    public AudioClip LitleStep;
	private bool _rigthLeg = true;
    private float _prevTimer;
    private bool _step;
    private bool _needStep;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    float curentTimer = TapCont.timer;

	    // 30 degrees is about 0.52; passing it arms the small step played when the timer returns
	    // to 0.
	    if ( curentTimer > 30 * Mathf.Deg2Rad ) {
	        _needStep = true;
	    }

	    if ( curentTimer < Mathf.PI*2 && curentTimer > Mathf.PI ) {
	        // Fires once per pass through (π, 2π) when the timer reaches angleRadian; for example,
	        // 4.0 triggers on the first frame at or above 4.0. _step stays latched until the timer
	        // leaves that range.
	        if ( ( curentTimer >= angleRadian  ) && !_step ) {
	            _step = true;
	            Step();
	        }
	    }
	    else {
	        _step = false;
	    }

        // Needs the timer to equal 0 exactly; at 0 the range check above has already cleared
        // _step.
        if ( curentTimer == 0 && !_step && _needStep ) {
            SoundManager.SharedManager.PlayEffect2D( LitleStep, 0.2f, false, false, null );
	        _needStep = false;
	    }
    }

    private void Step() {
        if ( _rigthLeg ) {
            SoundManager.SharedManager.PlayEffect2D( RigthLeg, 0.2f, false, false, null );
        }
        else {
            SoundManager.SharedManager.PlayEffect2D( LeftLeg, 0.2f, false, false, null );
        }
        // Because _rigthLeg starts true, the first step plays RigthLeg.
        _rigthLeg = !_rigthLeg;
    }
}
