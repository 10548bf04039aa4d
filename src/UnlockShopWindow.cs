/*
 * Shop window that goes back to the previous window once a completed purchase makes
 * UnlockController.CheckUnlock return true; the purchase handler is removed on destroy.
 */
using UnityEngine;

public class UnlockShopWindow : Window
{
    public tk2dUIItem BackButton;            

	// Use this for initialization    
	public void Start () {                
        Unibiller.onPurchaseCompleteEvent += Unlock;        
        BackButton.OnClick += () => Back();
	}

    public void Unlock(PurchaseEvent obj)
    {
        if(UnlockController.CheckUnlock())
            Back();
    }

    void OnDestroy()
    {
        Unibiller.onPurchaseCompleteEvent -= Unlock;
    }   
}
