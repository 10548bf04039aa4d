using UnityEngine;

public class SettingsWindowControl : Window
{
	public RadioGroup controls;
	public RadioGroup sensetiv;
	public tk2dUIItem[] controlsButton;
	public tk2dUIItem[] sensetivButton;
	public tk2dUIItem back;
	public tk2dUIItem restoreButton;
	
	// Use this for initialization
	void Start ()
	{
		// Stored settings are used directly as element indices, so their values must match button
		// names.
		controls.Select(PlayerInformation.SharedInformation.ControlType);
		sensetiv.Select(PlayerInformation.SharedInformation.LookSens);
		back.OnClick += delegate{
			// Settings are saved only when leaving through the back button.
			PlayerInformation.SharedInformation.Save();
			Back();
		};

		for (int i = 0; i<controlsButton.Length; i++) 
		{
			controlsButton[i].OnUpUIItem += SelectControl;
		}

		for (int i = 0; i < sensetivButton.Length; i++) 
		{
			sensetivButton[i].OnUpUIItem += SelectSensitiv;
		}

		restoreButton.OnClick += delegate {
			Unibiller.restoreTransactions();
		};
	}
	// Update is called once per frame
	void Update () 
	{
	}
	private void SelectControl(tk2dUIItem item)
	{
		// Button names double as the stored setting value and the radio index.
		PlayerInformation.SharedInformation.ControlType = int.Parse(item.name);
		controls.Select(item);
	}
	private void SelectSensitiv(tk2dUIItem item)
	{
		PlayerInformation.SharedInformation.LookSens = int.Parse(item.name);
		sensetiv.Select(item);
	}
}
