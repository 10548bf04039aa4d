using UnityEngine;

public class HeadphonesSceneScript : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		// Time.time counts from application start, so this splash lasts four seconds of total run
		// time.
		if(Time.time > 4.0f)
		{
			Application.LoadLevel("menu");
		}
	}
}
