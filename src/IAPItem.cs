/*
 * Binds a shop button to a Unibill item. If billing is ready at Start, clicking the button starts
 * the purchase and logs it to Flurry, and the label shows the item's localized price.
 */
using System;
using UnityEngine;
using System.Collections;

public class IAPItem : MonoBehaviour
{
    public tk2dTextMesh Price;
    public tk2dUIItem Button;
    public String ItemId;

	// Use this for initialization
	void Start()
	{
        // While Unibill is uninitialised, nothing is bound. Initialisation starts here only in the
        // editor.
        if (!Unibiller.Initialised)
        {
            if (Application.isEditor)
            {
                Debug.Log("Init unibill");
                Unibiller.Initialise();
            }
            return;
        }
	    Button.OnClick += () =>
	    {
	        Unibiller.initiatePurchase(ItemId);
            FlurryManager.logEvent("Start purchasing", new Hashtable { { "Level", Application.loadedLevelName }, { "TimeSinceStartup", Time.realtimeSinceStartup }, { "Item", ItemId } });
        };
	    var item = Unibiller.GetPurchasableItemById(ItemId);
        Price.text = item.localizedPriceString;
	}
}
