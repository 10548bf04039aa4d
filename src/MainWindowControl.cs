using UnityEngine;

public class MainWindowControl : Window
{
	public tk2dUIItem ContinueButton;
	public tk2dUIItem PlayButton;

	public Window PlayWindow;

	public Window SettingsWindow;
	public tk2dUIItem SettingsButton;
	public tk2dUIItem UnlockButton;

	public tk2dUIItem SubscribeButton;
	public tk2dUIItem ShareButton;

	public Window UnlockWindow;
	public Window ShareWindow;
		
	// Use this for initialization
	void Start () 
	{
		SetContinueImage();
				
		PlayButton.OnClick += delegate {
			CloseWindow();
			// A player with no progress goes straight to the first level instead of the level
			// choice window.
			if(PlayerInformation.SharedInformation.PlayerProgress>0)
			{
				PlayWindow.ShowWindow();
			}
			else
			{
				LoadFirstLevel();
			}
		};

		SettingsButton.OnClick += delegate {
			CloseWindow();
			SettingsWindow.ShowWindow();
		};

		// The unlock button gets its handler only after billing is ready, so it does nothing
		// before then.
		Unibiller.onBillerReady += delegate(UnibillState obj) {
			if(obj == UnibillState.SUCCESS || obj == UnibillState.SUCCESS_WITH_ERRORS)
			{
				Debug.Log("IAP initialized");

				if(!UnlockController.CheckUnlock())
				{
					UnlockButton.OnClick += delegate {
						CloseWindow();
						UnlockWindow.ShowWindow();
					};
				}
				else
				{
					UnlockButton.gameObject.SetActive(false);
				}	

				// On the first launch, restores earlier purchases and sets starting balances once.
				if(PlayerInformation.SharedInformation.FirstLaunch)
				{
					Unibiller.restoreTransactions();
					Unibiller.CreditBalance ("Shield", 0);
					Unibiller.CreditBalance ("Tip", 3);

					PlayerInformation.SharedInformation.FirstLaunch = false;
					PlayerInformation.SharedInformation.Save();
				}
			}
		};
		
		Unibiller.onPurchaseCompleteEvent += Unlock;
		
		if(!Unibiller.Initialised)
		{
			Unibiller.Initialise();
		}
		else
		{
			// Billing was already set up in an earlier visit, so the ready event will not fire
			// again.
			if(!UnlockController.CheckUnlock())
			{
				UnlockButton.OnClick += delegate {
	
					CloseWindow();
					UnlockWindow.ShowWindow();
				};
			}
			else
			{
				UnlockButton.gameObject.SetActive(false);
			}
		}

		ShareButton.OnClick += delegate {
			CloseWindow();
			ShareWindow.ShowWindow();
		};
	}

	void OnDestroy()
	{
		// Unibiller events are static, so the handler is removed to avoid calling into a destroyed
		// menu.
		Unibiller.onPurchaseCompleteEvent -= Unlock;
	}

	public void Unlock(PurchaseEvent obj)
	{
		if(!UnlockController.CheckUnlock())
		{
			UnlockButton.gameObject.SetActive(true);
		}
		else
		{
			UnlockButton.gameObject.SetActive(false);
		}
	}

	public override void Back ()
	{
		Debug.Log("Quit");
		Application.Quit();
	}
	
	private void SetContinueImage()
	{
		Debug.Log("Player progress: " + PlayerInformation.SharedInformation.PlayerProgress);
		Debug.Log("SaveGameLevel: " + PlayerPrefs.GetString("SaveGameLevel", string.Empty));

		TemporaryInformation.SharedInformation.TargetLevelName = PlayerPrefs.GetString("SaveGameLevel", string.Empty);
		// Continue needs both a saved level name and some progress.
		if(TemporaryInformation.SharedInformation.TargetLevelName == string.Empty || PlayerInformation.SharedInformation.PlayerProgress < 1)
		{
			ContinueButton.gameObject.SetActive(false);
		}
		else ContinueButton.OnClick += Continue;
	}
		
	private void LoadFirstLevel()
	{
		LoadLevel("Comics0");
	}
	
	private void LoadLevel(string level)
	{
		TemporaryInformation.SharedInformation.TargetLevelName = level;
		TemporaryInformation.SharedInformation.LoadSave = false;
		Application.LoadLevel("LevelLoader");
	}
	
	private void Continue()
	{
		TemporaryInformation.SharedInformation.TargetLevelName = PlayerPrefs.GetString("SaveGameLevel", string.Empty);
		if(TemporaryInformation.SharedInformation.TargetLevelName != string.Empty)
		{
			TemporaryInformation.SharedInformation.LoadSave = true;
			Application.LoadLevel("LevelLoader");
		}
	}
}
