/*
 * Decides whether to show an interstitial ad, using a saved last-shown time and a minimum interval
 * that GetConfig can replace with a value from the remote Parse config. Init starts the ad SDK
 * once per process. ShowInterstitial declines if FacebookController.POST_SHARED is set or either
 * ad-removal purchase flag is stored. The fetched config stays in the static config field, which
 * FacebookController polls for its share settings.
 */
using UnityEngine;
using System;
using Parse;

public class AppodealController {
	public static bool inited = false;
	public static ParseConfig config;
	public static string KEY_LAST_INTERSTITIAL = "LastInterstitial";
	/// <summary>
	/// Interval in DateTime ticks (100 ns each), so 30 seconds is 300,000,000 ticks.
	/// </summary>
	public static long adInterval = 30 * 10000000L; //30 seconds

	public static void GetConfig () {
		// If the fetch fails, the locally cached config is used instead, and adInterval changes
		// only when a config is present.
		ParseConfig.GetAsync().ContinueWith(t => {
			if (t.IsFaulted) {
				Debug.Log("Failed to retrieve Parse config");
				config = ParseConfig.CurrentConfig;
			} else {
				config = t.Result;
			}
			if (config != null) {
				int adIntervalInSeconds = config.Get<int>("AdInterval");
				adInterval = adIntervalInSeconds * 10000000L;
				Debug.Log("PARSE ============= Updated adInterval to " + adIntervalInSeconds + " seconds");
			}
        });
	}

	public static void Init () {
		// inited is set before initialize, so a throwing initialize is not retried.
		if (!inited) {
			Debug.Log ("Appodeal Init");
			inited = true;
			string appKey = "YOUR_APPODEAL_APP_KEY";
			AppodealAds.Unity.Api.Appodeal.initialize (appKey, AppodealAds.Unity.Api.Appodeal.INTERSTITIAL | AppodealAds.Unity.Api.Appodeal.NON_SKIPPABLE_VIDEO);
		}
	}

	public static void ShowInterstitial () {
		if (FacebookController.POST_SHARED) {
			Debug.Log ("APPODEAL ============= A public post is shared. Not showing Interstitial");
			return;
		}

		int removeAds = PlayerPrefs.GetInt (IAPCollections.removeadsId);
		int unlockLevels = PlayerPrefs.GetInt (IAPCollections.unlockalllevelsremoveadsId);
		if (removeAds > 0 || unlockLevels > 0) {
			Debug.Log ("APPODEAL ============= IAP purchased. Not showing Interstitial");
			return;
		}

		string temp = PlayerPrefs.GetString (KEY_LAST_INTERSTITIAL);
		// An empty value means no ad has been shown yet, so lastTime 0 passes the interval check.
		long lastTime = (temp == string.Empty) ? 0 : long.Parse (temp);

		// Example: with 30 s and the last show 10 s ago, 100,000,000 is not over 300,000,000, so
		// the log says 20s left.
		if (DateTime.UtcNow.Ticks - lastTime > adInterval) {
			if (AppodealAds.Unity.Api.Appodeal.isLoaded (AppodealAds.Unity.Api.Appodeal.INTERSTITIAL)) {
				Debug.Log ("Appodeal Show Interstitial");
				// The time is saved only when an ad is actually shown, so an unloaded ad leaves
				// the next call free to try.
				PlayerPrefs.SetString (KEY_LAST_INTERSTITIAL, DateTime.UtcNow.Ticks.ToString ());
				AppodealAds.Unity.Api.Appodeal.show (AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
			} else {
				Debug.Log ("Appodeal Interstitial is not yet loaded");
			}
		} else {
			Debug.Log ("Appodeal Show Interstitial - " + ((adInterval-(DateTime.UtcNow.Ticks-lastTime))/10000000L) + "s left");
		}
	}
}
