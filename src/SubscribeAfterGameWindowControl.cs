using UnityEngine;

public class SubscribeAfterGameWindowControl : Window {

	public tk2dUIItem Later;
	public tk2dUIItem subscribe;
	
	
	public Window MainWindow;
	public Window SubcribeWindow;
	public tk2dUIItem Box;
	public tk2dSprite Check;
	void Start () {
		Later.OnClick += MainWindow.ShowWindow;
		subscribe.OnClick += SubcribeWindow.ShowWindow;
		Box.OnClick += NeverAsk;
		

	}
	void NeverAsk()
	{
		// The check mark's visibility is the source of truth for the toggle state.
		if(!Check.gameObject.active)
		{
			Check.gameObject.SetActive(true);
			// A checked box stores 0, the value shown to mean never ask again.
			PlayerInformation.SharedInformation.ShowSubcribe = 0;
		}
		
		else
		{
			Check.gameObject.SetActive(false);
			PlayerInformation.SharedInformation.ShowSubcribe = 1;
		}
		PlayerInformation.SharedInformation.Save();
	}
}
