/*
 * Death panel. Show pauses time and moves the panel to its parent's origin, and Hide moves it far
 * away. Menu resumes time and loads the menu without the save. Restart reloads the current level
 * with it. Both go through the LevelLoader scene.
 */
using UnityEngine;

public class DieController : MonoBehaviour {
	public static DieController Instance;
	
	public tk2dUIItem Menu, Restart;
	
	void Awake () {
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
		Menu.OnClick += ()=>
		{
			TimeExtension.ForceResume();
			TemporaryInformation.SharedInformation.TargetLevelName = "menu";
			TemporaryInformation.SharedInformation.LoadSave = false;
			Application.LoadLevel("LevelLoader");
		};
		
		Restart.OnClick += ()=>
		{
			TimeExtension.ForceResume();
			TemporaryInformation.SharedInformation.TargetLevelName = Application.loadedLevelName;
			TemporaryInformation.SharedInformation.LoadSave = true;
			Application.LoadLevel("LevelLoader");
		};
	}
	
	public void Show () {
		TimeExtension.Pause();
		transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
	}
	
	public void Hide () {
		transform.localPosition = new Vector3(100000, 100000, transform.localPosition.z);
	}
}
