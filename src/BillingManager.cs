/*
 * Connects in-app purchases to the Android activity stored in GameController.currentActivity. The
 * first instance survives scene loads and asks the activity to create its store. callBilling turns
 * a product index into its id from GOODS_ID and hands it to the activity. onPurchaseSuccess maps a
 * purchased id back to its index, refreshes the coin balance from the activity and logs an event.
 * For products above index 0 it also writes add_free and hides two activity views.
 */
using UnityEngine;
using System;

public class BillingManager : MonoBehaviour
{
	/// <summary>
	/// Equals the length of GOODS_ID, GOODS_PRICE and COINS_ADD, which each hold six entries that
	/// share the same product index.
	/// </summary>
	public const int GOODS_COUNT = 6;
	
	public static BillingManager instance;
	public static int day;
	public static string[] GOODS_ID = {"realskate01",
		"realskate02",
 		"realskate03",
		"realskate04",
 		"realskate05",
		"realskate06"};
	
	public static float[] GOODS_PRICE = {1.99f,
		4.99f,
		9.99f,
		14.99f,
		49.99f,
		99.99f};
	
	public static int[] COINS_ADD = {15, 41, 90, 195, 510, 1050};
	
	void Awake ()
	{
		// A second copy destroys its own GameObject, so only the first instance keeps talking to
		// the store.
		if (instance != null)
		{
			Destroy (this.gameObject);
		}
		else
		{
			instance = this;
			gameObject.name = this.GetType().ToString();
            DontDestroyOnLoad (this);
			createBilling();
		}
	}
	
	void OnDestroy ()
	{
		// The static is cleared only when the registered instance goes away, so a destroyed
		// duplicate leaves it in place.
		if (this == instance)
			instance = null;
	}
	
	public void createBilling(){
		if (GameController.currentActivity != null)
			GameController.currentActivity.Call("createStore");
	}
	
	public void closeBilling(){
		if (GameController.currentActivity != null)
			GameController.currentActivity.Call("disposeIAP");
	}
	
	public void callBilling(int id)
	{
		// Out-of-range indexes are dropped without a call; with six products, valid ids run from 0
		// to 5.
		if (id < 0 || id >= GOODS_ID.Length)
			return;
		
		if (GameController.currentActivity != null)
			GameController.currentActivity.Call("callBilling", GOODS_ID[id]);
	}
	
	public void onPurchaseSuccess(string purchaseSku)
	{
		// The id is matched by exact string comparison, and an unknown id does nothing;
		// "realskate03" stops the loop at i = 2.
		for (int i = 0; i < GOODS_ID.Length; i++)
		{
			if (purchaseSku.Equals(GOODS_ID[i]))
			{
				_doAddCoins(i);  //把钱加进去
				if (Global.firstGame) {
					GameController.currentActivity.Call("flurryLogEvent","payWhileFirstGame");
				}
				if (i == 0) {
					GameController.currentActivity.Call("flurryLog","pay","paySuccess","1.99");
				} else if (i == 1) {
					GameController.currentActivity.Call("flurryLog","pay","paySuccess","4.99");
				} else if (i == 2) {
					GameController.currentActivity.Call("flurryLog","pay","paySuccess","9.99");
				} else if (i == 3) {
					GameController.currentActivity.Call("flurryLog","pay","paySuccess","19.99");
				} else if (i == 4) {
					GameController.currentActivity.Call("flurryLog","pay","paySuccess","49.99");
				} else if (i == 5) {
					GameController.currentActivity.Call("flurryLog","pay","paySuccess","99.99");
				}
				
				// Index 0 leaves add_free untouched; any higher index writes 0 to it and hides
				// both views.
				if (i > 0){
					PlayerPrefs.SetInt("add_free",0);
					PlayerPrefs.Save();
					
					if (GameController.currentActivity != null) {
						GameController.currentActivity.Call("internalHideFeatureView");
						GameController.currentActivity.Call("_internalHideFullScreenSmall");
					}
				}
				
				break;
			}
		}
	}
	
	void _doAddCoins(int index)
	{
		// The balance is read back from the activity's gem count instead of being added here, so
		// Global.gold mirrors whatever the activity holds after the purchase.
		Global.gold = GameController.currentActivity.Call<int>("getGem");
	}

}
