/*
 * Runs a shop panel that pauses the game while open and shows the player's Gold balance. Show and
 * Hide toggle it by moving the panel on or off screen. Start subscribes UpdateGold to purchase
 * completion so the label refreshes after each purchase, and OnDestroy removes that handler.
 */
using System.Collections;
using UnityEngine;
using HutongGames.PlayMaker;

public class ShopController : MonoBehaviour
{	
	public tk2dTextMesh Gold;
	public tk2dUIItem CloseButton;
		
	private void Start()
	{
        CloseButton.OnClick += () => {this.Hide ();};
	    if (Gold != null)
        {
            Gold.text = Unibiller.GetCurrencyBalance("Gold").ToString();
        }
        Unibiller.onPurchaseCompleteEvent+=UpdateGold;
	}
	
	public void Show()
	{        
        var checkpoint = FsmVariables.GlobalVariables.FindFsmInt("CheckpointCurrent");
        // The "Open shop" event is logged only when the global CheckpointCurrent variable exists.
        if(!checkpoint.IsNone)
        {
            Hashtable flurryDict = new Hashtable();
            flurryDict.Add("Level", Application.loadedLevelName);
            flurryDict.Add("TimeSinceStartup", Time.realtimeSinceStartup);
            flurryDict.Add("Checkpoint", checkpoint);
            flurryDict.Add("Shop", gameObject.name);

            FlurryManager.logEvent("Open shop", flurryDict);    
        }
		
		TimeExtension.Pause ();		
        transform.localPosition = new Vector3(0,0,transform.localPosition.z);	
	}
	
	public void Hide()
	{		
		TimeExtension.Resume ();
        // Hiding moves the panel far off screen rather than disabling it, and keeps its z depth.
        transform.localPosition = new Vector3(100000,100000,transform.localPosition.z);
	}
	public void UpdateGold(PurchaseEvent item)
	{
	    if (Gold != null)
        {
            Gold.text = Unibiller.GetCurrencyBalance("Gold").ToString();
		}
	}
	void OnDestroy()
	{
		Unibiller.onPurchaseCompleteEvent -= UpdateGold;
	}	
}
