using UnityEngine;

public class MenuLevelItem : MonoBehaviour {

	public int ProgressValue;
	public string TargetLeve;
	
	private tk2dUIItem _item;
	public tk2dSprite Sprite;

	// Use this for initialization
	void Start () {
		// Levels above the player's progress stay greyed and get no click handler.
		if(PlayerInformation.SharedInformation.PlayerProgress >= ProgressValue)
		{
			_item = GetComponent<tk2dUIItem>();

			_item.OnClick += delegate {
				TemporaryInformation.SharedInformation.TargetLevelName = TargetLeve;
				TemporaryInformation.SharedInformation.LoadSave = false;
				Application.LoadLevel("LevelLoader");
			};
		}
		else
		{
			Sprite.color = Color.grey;
		}
	}
}
