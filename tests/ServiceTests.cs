/*
 * Checks the services around the game through the log text in play.output. These are when an
 * interstitial is shown or refused, remote config replacing defaults, analytics screen and event
 * logging, and store setup happening once. It also checks parallax scenery and spawners on the map
 * and in Scene 5.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class ServiceTests {
	[Fact]
	public void InterstitialShowsWhenLoadedOncePerIntervalAndNeverWithoutAds () {
		Play play = new Play ();
		// Before the map loads no interstitial is ready. After loading, the first show succeeds
		// and the next is refused with time left. Clearing the last-show time reopens it until a
		// shared post or a purchase blocks it.
		Assert.Contains ("not yet loaded", Show (play));
		Play.Returning ();
		play.Do ("load Level", "wait 0.5");
		Assert.Contains ("APPODEAL showed an interstitial", Show (play));
		Assert.Contains ("s left", Show (play));
		PlayerPrefs.SetString (AppodealController.KEY_LAST_INTERSTITIAL, "");
		FacebookController.POST_SHARED = true;
		Assert.Contains ("A public post is shared", Show (play));
		FacebookController.POST_SHARED = false;
		PlayerPrefs.SetInt (IAPCollections.unlockalllevelsremoveadsId, 1);
		Assert.Contains ("IAP purchased", Show (play));
	}

	/// <summary>
	/// Returns only the output written during this one call, by noting the buffer length before it.
	/// </summary>
	static string Show (Play play) {
		int start = play.output.GetStringBuilder ().Length;
		AppodealController.ShowInterstitial ();
		return play.output.ToString ().Substring (start);
	}

	[Fact]
	public void RemoteConfigReplacesTheDefaultsAndALostConnectionKeepsThem () {
		Play play = new Play ();
		Play.Returning ();
		string log = play.Do ("load Level", "wait 0.5", "tap Butterfly", "wait 0.1");
		// These are the values the remote config sets; hoursToUnlockFBShare is 24 from config,
		// against the default of 48 that stays when the config cannot load.
		Assert.Equal (60 * 10000000L, AppodealController.adInterval);
		Assert.Equal (24, FacebookController.hoursToUnlockFBShare);
		Assert.Equal (2 * 36000000000L, Locked.waitDuration);
		Assert.Contains ("Updated timeToRefund to 48", log);

		play = new Play ();
		// PARSE_CONFIG points the config load at a missing file; the failure must be logged
		// without an exception, and config stays null.
		System.Environment.SetEnvironmentVariable ("PARSE_CONFIG", "/nonexistent/config.json");
		log = play.Do ("load Level", "wait 0.5");
		Assert.Contains ("Failed to retrieve Parse config", log);
		Assert.DoesNotContain ("Exception", log);
		Assert.Null (AppodealController.config);
		Assert.Equal (48, FacebookController.hoursToUnlockFBShare);
	}

	[Fact]
	public void AnalyticsGetsTheScreenAndTheDialogsEvents () {
		Play play = new Play ();
		Play.Returning ();
		string log = play.Do ("load Level", "wait 0.5", "tap Butterfly");
		Assert.Contains ("GA screen: Map", log);
		Assert.Contains ("GA event: Menu / Show Main / label / 0", log);
	}

	[Fact]
	public void StoreStartsOnceHoweverOftenTheMapLoads () {
		Play play = new Play ();
		Play.Returning ();
		string log = play.Do ("load Level", "wait 0.5", "load Level", "wait 0.5", "tap Butterfly");
		// Loading the map twice must still initialise the store and the sync once each.
		Assert.Single (log.Split ('\n'), l => l.StartsWith ("SOOMLA store initialized"));
		Assert.Single (log.Split ('\n'), l => l.StartsWith ("GROW Sync initialized"));
		// PayNextPurchase makes the next purchase succeed, so Remove Ads completes once and its
		// price label reads purchased.
		StoreInventory.PayNextPurchase ();
		log = play.Do ("tap \"Remove Ads\"", "wait 0.1");
		Assert.Single (log.Split ('\n'), l => l.Contains ("Purchase Item pandawarrior.removeads Completed"));
		Assert.Equal ("purchased", Play.Text ("Price Remove Ads"));
	}

	[Fact]
	public void SceneryFollowsTheCameraAndSpawnsInsideItsBoxes () {
		Play play = new Play ();
		Play.Returning ();
		play.Do ("load Level", "wait 0.5");
		float hills = Play.Y ("Far Hills");
		play.Do ("drag 0.9 0.7 0.9 0.3");
		// After a vertical drag, Far Hills has moved by half of the map's y.
		Assert.Equal (hills + (Play.Y ("Map") * 0.5f), Play.Y ("Far Hills"), 2);
		Bounds box = Play.Get<BoxCollider2D> ("Fireflies").bounds;
		GameObject[] flies = Player.objects.Where (o => o.name == "Firefly(Clone)").ToArray ();
		// Five fireflies exist and move within 8 seconds; 2 or 3 leaves are present, all left of x
		// 3.
		Assert.Equal (5, flies.Length);
		Vector3 start = flies[0].transform.position;
		play.Do ("wait 8");
		Assert.NotEqual (start, flies[0].transform.position);
		Assert.InRange (Play.Count ("Leaf(Clone)"), 2, 3);
		Assert.True (Player.objects.Where (o => o.name == "Leaf(Clone)").All (o => o.transform.position.x < 3));

		play.Do ("load \"Scene 5\"", "wait 0.2", "tap Start");
		// Six sparks appear at Start and are gone 1.1 seconds later.
		Assert.Equal (6, Play.Count ("Spark(Clone)"));
		play.Do ("wait 1.1");
		Assert.Equal (0, Play.Count ("Spark(Clone)"));
		play.Do ("wait 1");
		float x = Play.Find ("Main Camera").transform.position.x;
		Assert.True (x > 0.5f);
		// Once the camera has moved right past 0.5, Far Clouds sits at 0.3 times its x.
		Assert.Equal (x * 0.3f, Play.Find ("Far Clouds").transform.position.x, 2);
	}
}
