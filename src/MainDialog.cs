/*
 * Runs the in-game menu dialog with five panels: main, Facebook share, share waiting, rate and
 * free-to-play, and each Show method leaves exactly one of them active. Button presses arrive as
 * numeric ids through ButtonEvent. UpdatePurchases copies the purchase flags from PlayerPrefs into
 * the price labels, and the buy methods then read those labels. Refund takes back the last
 * purchase within a time limit that comes from the remote config.
 */
using UnityEngine;
using Soomla.Store;
using System;
using Parse;

public class MainDialog : MonoBehaviour {
	public FloatingScene floatingScene;
	
	public GameObject menuMain;
	public GameObject menuFBShare;
	public GameObject menuFBShareWaiting;
	public GameObject menuRate;
	public GameObject menuFreeToPlay;
	
	public StarRating starRating;
	public GameObject starRatingWarning;
	
	public string storeLink;
	public string fanpageLink;
	
	public FacebookController fb;
	
	public GameObject sharePrivacyError;
	public GameObject sharePrivacySuccess;
	public GameObject shareButton;
	
	public TextMesh priceRemoveAds;
	public TextMesh priceUnlockAllLevels;
	public TextMesh priceUnlockAllLevelsRemoveAds;
	
	public Locked locked;
	
	bool gotConfig = false;
	/// <summary>
	/// Refund window in DateTime ticks. The default of 864000000000 equals 24 hours.
	/// </summary>
	long timeToRefund = 864000000000L;

	public static bool updateTrigger = false;
	
	void Update() {
		// Other code can set this static flag to request a refresh. It is handled on the next
		// frame, updating both the price labels and the level lock.
		if (updateTrigger) {
			updateTrigger = false;
			
			UpdatePurchases ();
			locked.UpdateIAP ();
		}
		
		
		if (gotConfig == false && AppodealController.config != null) {
			gotConfig = true;
			
			ParseConfig config = AppodealController.config;
			timeToRefund = config.Get<int>("RefundTime");
			Debug.Log("PARSE ============= Updated timeToRefund to " + timeToRefund);
			
			// RefundTime arrives in hours and is converted to ticks once for each dialog instance.
			timeToRefund *= (long)36000000000L;
		}
		
		// Follows the floating scene in x and y while keeping the dialog's own depth.
		Vector3 pos = floatingScene.transform.position;
		pos.z = transform.position.z;
		transform.position = pos;
	}
	
	/// <summary>
	/// The floating scene is disabled while the dialog is open and enabled again when it closes.
	/// </summary>
	void OnEnable () {
		floatingScene.enable = false;
	}
	void OnDisable () {
		floatingScene.enable = true;
	}
	
	/// <summary>
	/// Ids outside 1 to 10 are ignored.
	/// </summary>
	public void ButtonEvent(int id) {
		switch (id) {
		case 1:
			Close ();
			break;
		case 2:
			ShowRate ();
			break;
		case 3:
			RemoveAdsIAP ();
			break;
		case 4:
			ShowFBShare ();
			break;
		case 5:
			UnlockIAP ();
			break;
		case 6:
			ShowMain ();
			break;
		case 7:
			FBShare ();
			break;
		case 8:
			SubmitReview ();
			break;
		case 9:
			UnlockAndRemoveAdsIAP ();
			break;
		case 10:
			Refund ();
			break;
		}
	}
	
	public void UpdatePurchases () {
		int purchased = 0;
		
		//Remove ads
		int removeads = PlayerPrefs.GetInt (IAPCollections.removeadsId);
		// A shared Facebook post counts as owning remove-ads. With flags of 0 or 1, purchased
		// reaches 2 only when both remove-ads and unlock-all are owned, and that also marks the
		// combined bundle as purchased.
		purchased += removeads == 1 || FacebookController.POST_SHARED ? 1 : 0;
		priceRemoveAds.text = removeads == 1 || FacebookController.POST_SHARED  ? "purchased" : "$1.99";
		
		
		
		//Unlock all
		int unlockall = PlayerPrefs.GetInt (IAPCollections.unlockalllevelsId);
		purchased += unlockall;
		priceUnlockAllLevels.text = unlockall == 1 ? "purchased" : "$2.99";
		
		//Unlock & Remove ads
		int unlockallremoveads = PlayerPrefs.GetInt (IAPCollections.unlockalllevelsremoveadsId);
		priceUnlockAllLevelsRemoveAds.text = unlockallremoveads == 1 || purchased == 2 ? "purchased" : "$3.99";
		if (unlockallremoveads == 1) {
			priceRemoveAds.text = "purchased";
			priceUnlockAllLevels.text = "purchased";
		}
	}
	
	void Refund () {
		string time = PlayerPrefs.GetString (GROWController.KEY_LAST_PURCHASE_TIME);
		// When no purchase time is stored, the age check is skipped. Example: with the 24-hour
		// default, a purchase made 30 hours ago logs a 30h timeout and nothing is taken back.
		if (time != string.Empty) {
			long timeTick = Int64.Parse (time);
			
			if (DateTime.UtcNow.Ticks - timeTick > timeToRefund) {
				Debug.Log ("IAP ========= Cannot refund. Time out: " + (DateTime.UtcNow.Ticks - timeTick) / 36000000000L + "h");
				
				return;
			}
		}
		
		// The last purchase is stored as an item id, which is also the PlayerPrefs key of its
		// flag. Clearing that key and refreshing therefore locks the content again.
		string last = PlayerPrefs.GetString (GROWController.KEY_LAST_PURCHASE);
		if (last != string.Empty) {
			StoreInventory.TakeItem (last, 1);
			PlayerPrefs.SetInt (last, 0);
			
			UpdatePurchases ();
			locked.UpdateIAP ();
		}
		
	}
	
	void Close() {
		GAController.ga.LogEvent ("Menu", "Close Menu", "label", 0);
		
		gameObject.SetActive (false);
	}
	
	void RemoveAdsIAP () {
		// The label serves as the ownership check, so it must be current. ShowMain refreshes it
		// through UpdatePurchases.
		if (priceRemoveAds.text.Contains ("purchased")) return;
		
		StoreInventory.BuyItem (IAPCollections.removeadsId);
	}
	
	void UnlockIAP () {
		if (priceUnlockAllLevels.text.Contains ("purchased")) return;
		
		StoreInventory.BuyItem (IAPCollections.unlockalllevelsId);
	}
	void UnlockAndRemoveAdsIAP () {
		if (priceUnlockAllLevelsRemoveAds.text.Contains ("purchased")) return;
		
		StoreInventory.BuyItem (IAPCollections.unlockalllevelsremoveadsId);	
	}
	
	void FBShare () {
		fb.ShareGame ();
	}
	
	void SubmitReview () {
		GAController.ga.LogEvent ("Menu", "Submit Review", "label", starRating.value);
		
		// A value of 0 means no star was picked.
		if (starRating.value == 0) {
			starRatingWarning.SetActive(true);
		} else {
			
			PlayerPrefs.SetInt (StarRating.KEY_RATING, starRating.value);
			
			
			// Four or five stars open the store page, and three or fewer open the fan page.
			if (starRating.value > 3) {
				Application.OpenURL (storeLink);	
			} else {
				Application.OpenURL (fanpageLink);	
			}
		}
	}
	
	public void ShowMain () {
		GAController.ga.LogEvent ("Menu", "Show Main", "label", 0);
		menuMain.SetActive (true);
		menuFBShare.SetActive (false);
		menuRate.SetActive (false);
		menuFBShareWaiting.SetActive (false);
		menuFreeToPlay.SetActive (false);
		
		
		UpdatePurchases ();
	}
	
	public void ShowFBShare () {
		GAController.ga.LogEvent ("Menu", "Show FB Share", "label", 0);
		//36000000000 = 1h ; 36000000000 * 24 = 1day
		bool first = true;
		string firstTime = PlayerPrefs.GetString (Butterfly.KEY_FIRST_OPEN_TIME);
		// first stays true until more than hoursToUnlockFBShare hours have passed since the first
		// open. If no first-open time is stored, the waiting panel is always shown.
		if (firstTime != string.Empty) {
			long t = long.Parse (firstTime);
			
			long duration = DateTime.UtcNow.Ticks - t;
			if (duration > FacebookController.hoursToUnlockFBShare * 36000000000L) {
				first = false;
			}
		}
		
		if (first) {
			ShowFBShareWaiting ();
			return;
		}
		
		menuMain.SetActive (false);
		menuFBShare.SetActive (true);
		menuRate.SetActive (false);
		menuFBShareWaiting.SetActive (false);
		menuFreeToPlay.SetActive (false);
		
		sharePrivacyError.SetActive (false);
		sharePrivacySuccess.SetActive (false);
		fb.ValidateSharedPost ();
		shareButton.SetActive (true);
	}
	
	public void ShowFBShareWaiting () {
		GAController.ga.LogEvent ("Menu", "Show FB Share Waiting", "label", 0);
		menuMain.SetActive (false);
		menuFBShare.SetActive (false);
		menuRate.SetActive (false);
		menuFBShareWaiting.SetActive (true);
		menuFreeToPlay.SetActive (false);
	}
	
	public void ShowRate () {
		GAController.ga.LogEvent ("Menu", "Show Rate", "label", 0);
		menuMain.SetActive (false);
		menuFBShare.SetActive (false);
		menuRate.SetActive (true);
		menuFBShareWaiting.SetActive (false);
		menuFreeToPlay.SetActive (false);
		
		starRatingWarning.SetActive (false);
		starRating.LoadRating ();
	}
	public void ShowFreeToPlay() {
		GAController.ga.LogEvent ("Menu", "Show Free To Play", "label", 0);
		menuMain.SetActive (false);
		menuFBShare.SetActive (false);
		menuRate.SetActive (false);
		menuFBShareWaiting.SetActive (false);
		menuFreeToPlay.SetActive (true);
	}
}
