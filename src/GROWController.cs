/*
 * Initializes the GROW and Soomla store services once per app run, guarded by the static loaded
 * flag, and subscribes to purchase and refund events. A purchase records the item id and the time,
 * and sets a PlayerPrefs flag keyed by the item id to 1. A refund clears the records and sets that
 * flag to 0. Both set MainDialog.updateTrigger.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

public class GROWController : MonoBehaviour {

	public static bool loaded;

	public MainDialog dialog;
	public Locked locked;

	public static string KEY_LAST_PURCHASE = "LAST_PURCHASE";

	public static string KEY_LAST_PURCHASE_TIME = "LAST_PURCHASE_TIME";

	// Use this for initialization
	void Start () {

		if(!loaded)
		{
			loaded = true;
			Grow.Highway.GrowHighway.Initialize();
			Grow.Sync.GrowSync.Initialize(false, false);
	        SoomlaStore.Initialize(new IAPCollections());

		    StoreEvents.OnMarketPurchase += onMarketPurchase;
		    StoreEvents.OnMarketRefund += onMarketRefund;
		}
	}

	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra){
		Debug.Log("SOOMLA ============= Purchase Item " + pvi.ItemId + " Completed!");

		PlayerPrefs.SetString(KEY_LAST_PURCHASE, pvi.ItemId);
		PlayerPrefs.SetString(KEY_LAST_PURCHASE_TIME, System.DateTime.UtcNow.Ticks.ToString());
	
		PlayerPrefs.SetInt(pvi.ItemId, 1);

		MainDialog.updateTrigger = true;
	}
	public void onMarketRefund(PurchasableVirtualItem pvi){
		Debug.Log("SOOMLA ============= Refund Item " + pvi.ItemId + " Completed!");

		PlayerPrefs.SetString(KEY_LAST_PURCHASE, string.Empty);
		PlayerPrefs.SetString(KEY_LAST_PURCHASE_TIME, string.Empty);
	
		PlayerPrefs.SetInt(pvi.ItemId, 0);

		MainDialog.updateTrigger = true;
	}
}
