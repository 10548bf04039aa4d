/*
 * Buys a shop item with Gold through Unibiller. A click debits ItemPrice and credits ItemCount of
 * Shield, Tip or both, depending on Type. It then saves, refreshes the gold labels of two shop
 * controllers and updates the item counts. With too little gold it opens Shop instead.
 */
using UnityEngine;
using System;

public enum ShopItemType
    {Shield,Tip,Both};
public class ShopItemView : MonoBehaviour
{

	public tk2dSprite IconSprite;
	public tk2dTextMesh Description,Price;
	public tk2dUIItem Button;
	
	public int ItemPrice;
	public int ItemCount;
	
	public ShopItemType Type;
	
	public ShopController Shop,Current;
	public tk2dTextMesh Count;
	
	
	void Start()
	{
        // When Unibiller is not initialised, the button is never wired. In the editor it
        // initialises Unibiller, but this Start still returns, so the item stays inactive.
        if(!Unibiller.Initialised) {
            if(Application.isEditor) {
                Debug.Log("Init unibill");
                Unibiller.Initialise();
            }
            return;
        }

		Button.OnClick+=AddItem;
        if(Price != null)
        {
		    Price.text = ItemPrice.ToString();
	    }
		 UpdateCount();
	}
	
	
	void AddItem()
	{
		Debug.Log(Unibiller.GetCurrencyBalance("Gold"));
		// For example, 30 gold and a price of 50 gives -20, so the shop opens and nothing is
		// debited.
		if(Unibiller.GetCurrencyBalance("Gold")-ItemPrice < 0){
			Debug.Log("Havent money");
			Shop.Show();
			return;
		}
		if(Unibiller.DebitBalance("Gold", ItemPrice))
		{
			if(Type == ShopItemType.Shield)
			{
				Unibiller.CreditBalance("Shield",ItemCount);
			}
			else if(Type == ShopItemType.Tip)
			{
                Unibiller.CreditBalance("Tip", ItemCount);
            }
			else
			{
				Unibiller.CreditBalance("Shield",ItemCount);
                Unibiller.CreditBalance("Tip", ItemCount);
            }
			PlayerInformation.SharedInformation.Save(true);
			// UpdateGold ignores its argument, so null is passed.
			Shop.UpdateGold(null);
			Current.UpdateGold(null);
			UpdateCount();
		}
	}
	void UpdateCount()
	{
		if(Type == ShopItemType.Shield)
		{
            decimal c = Unibiller.GetCurrencyBalance("Shield");
            string text = LanguageManager.GetText("_ShieldDescr");
            // The balance is passed as format argument 0 of the localized text.
            Count.text = String.Format(text, c);
            GameObject.Find("DefenceController").GetComponent<DefenceController>().UpdateBallance();
		}
		else if(Type == ShopItemType.Tip)
		{
            decimal c = Unibiller.GetCurrencyBalance("Tip");
            string text = LanguageManager.GetText("_HintDescr");
            Count.text = String.Format(text, c); 
            GameObject.Find("TipsController").GetComponent<TipsController>().UpdateBallance();
		}
		else
		{
            GameObject.Find("DefenceController").GetComponent<DefenceController>().UpdateBallance();
            GameObject.Find("TipsController").GetComponent<TipsController>().UpdateBallance();
		}
	}
}
