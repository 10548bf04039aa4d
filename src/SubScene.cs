using UnityEngine;

[ExecuteInEditMode]
public class SubScene : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Draws a label and, 25 pixels below it, a Back button to MainScene, both spanning the screen
	/// minus 50-pixel margins.
	/// </summary>
	void OnGUI()
	{
		float x = 50;
		float y = 50;
		float w = Screen.width - x * 2;
		float h = 100;
		float yStep = 25;
		GUI.Label(new Rect(x, y, w, h), "GCM can be received even when Application.LoadLevel is called");

		y += yStep;
		if (GUI.Button(new Rect(x, y, w, h), "Back"))
		{
            Application.LoadLevel("MainScene");
		}
	}
}
