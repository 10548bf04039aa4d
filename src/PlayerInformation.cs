using UnityEngine;

/// <summary>
/// Lazily created singleton holding persistent progress and settings, read from PlayerPrefs on
/// first access.
/// </summary>
public class PlayerInformation  {

	private static PlayerInformation _sharedInformation; 

	public PlayerInformation()
	{
		
	}
	
	public static PlayerInformation SharedInformation
	{
		get
		{
			if(_sharedInformation == null)
			{
				_sharedInformation = new PlayerInformation();
				// Load runs once here, so values written to PlayerPrefs elsewhere afterwards are
				// not seen until restart.
				_sharedInformation.Load();
			}

			return _sharedInformation;
		}
	}

	public int PlayerProgress{get;set;}

	public int GoldMoney{get;set;}

	public bool GameUnlocked{get;set;}

	public int ControlType{get;set;}

	public int LookSens{get;set;}

	public int ShowSubcribe{get;set;}

	public bool FirstLaunch{get;set;}
	
	/// <summary>
	/// Pass forceWrite false to batch several saves; the keys stay in PlayerPrefs memory until a
	/// later Save.
	/// </summary>
	public void Save(bool forceWrite = true)
	{
		PlayerPrefs.SetInt("ShowSubcribe", ShowSubcribe);
		PlayerPrefs.SetInt("ControlType", ControlType);
		PlayerPrefs.SetInt("LookSens", LookSens);
		PlayerPrefs.SetInt("Player_PlayerProgress", PlayerProgress);
		PlayerPrefs.SetInt("Player_GoldMoney", GoldMoney);
		// Any save marks the first launch as done, whatever FirstLaunch currently holds in memory.
		PlayerPrefs.SetInt("FirstLaunch", 0);
		PlayerPrefs.SetInt("GameUnlocked", System.Convert.ToInt32(GameUnlocked));

		if(forceWrite)PlayerPrefs.Save();
	}

	public void Load()
	{
		ShowSubcribe = PlayerPrefs.GetInt("ShowSubcribe", 0);
		ControlType = PlayerPrefs.GetInt("ControlType", 1);
		LookSens = PlayerPrefs.GetInt("LookSens", 1);
		PlayerProgress = PlayerPrefs.GetInt("Player_PlayerProgress", 0);
		GoldMoney = PlayerPrefs.GetInt("Player_GoldMoney", 0);
		// Missing key defaults to 1, so a fresh install reads as a first launch.
		FirstLaunch = System.Convert.ToBoolean(PlayerPrefs.GetInt("FirstLaunch", 1));
		GameUnlocked = System.Convert.ToBoolean(PlayerPrefs.GetInt("GameUnlocked", 0));
	}
}
