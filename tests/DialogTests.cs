/*
 * Drives the menu dialogs through Play: the rating prompt, the store's purchases and refunds, and
 * sharing a post to remove ads. Each test builds a fresh Play, sets prefs beforehand to choose
 * which dialog a load opens, and then reads the output and the scene objects after each command.
 * Store and share answers show up only after a short wait, because task continuations started
 * during a frame run on the main thread once that frame ends.
 */
using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class DialogTests {
	[Fact]
	public void RatingPromptOpensAfterFiveMinutesAndSubmitsByStars () {
		Play play = new Play ();
		PlayerPrefs.SetString (Butterfly.KEY_FIRST_OPEN_TIME, "1");
		// A rating time six minutes in the past is old enough for the prompt to open on this load.
		PlayerPrefs.SetString (Butterfly.KEY_RATING_TIME, DateTime.UtcNow.AddMinutes (-6).Ticks.ToString ());
		play.Do ("load Level", "wait 0.5");
		Assert.True (Play.Active ("Menu Rate"));
		// Submitting with no stars chosen shows the warning and stores a rating of 0.
		play.Do ("tap Submit");
		Assert.True (Play.Active ("Rating Warning"));
		Assert.Equal (0, PlayerPrefs.GetInt (StarRating.KEY_RATING));
		// A drag to 0.67 across the stars stores a rating of 4, and submitting that rating opens
		// the store link.
		Assert.Contains ("OpenURL https://example.com/store", play.Do ("drag Stars 0.67 0.5", "tap Submit"));
		Assert.Equal (4, PlayerPrefs.GetInt (StarRating.KEY_RATING));
		// A drag to 0.4 across stores a rating of 2, and submitting that rating opens the fan page
		// link.
		Assert.Contains ("OpenURL https://example.com/fanpage", play.Do ("drag Stars 0.4 0.5", "tap Submit"));
		Assert.Equal (2, PlayerPrefs.GetInt (StarRating.KEY_RATING));

		// With this stored rating time the dialog stays closed, but the prompt can still be
		// reached through the Butterfly and Rate taps.
		PlayerPrefs.SetString (Butterfly.KEY_RATING_TIME, "1");
		play.Do ("load Level", "wait 0.5");
		Assert.False (Play.Active ("Dialog"));
		Assert.Contains ("OpenURL https://example.com/fanpage", play.Do ("tap Butterfly", "tap Rate", "tap Submit"));
	}

	/// <summary>
	/// Starts the Level scene as a returning player, so no dialog opens by itself, and opens the
	/// main menu with a tap on the Butterfly.
	/// </summary>
	static Play Menu () {
		Play play = new Play ();
		Play.Returning ();
		play.Do ("load Level", "wait 0.5", "tap Butterfly");
		return play;
	}

	[Fact]
	public void PurchasesAnswerUnpaidUnlessPaidAndAreSavedThenRefunded () {
		Play play = Menu ();
		Assert.Equal ("$1.99 $2.99 $3.99", Play.Text ("Price Remove Ads") + " " + Play.Text ("Price Unlock All") + " " + Play.Text ("Price Unlock And Remove Ads"));
		// Without PayNextPurchase the store answers unpaid, so the price and the saved pref stay
		// as they were.
		Assert.Contains ("did not go through", play.Do ("tap \"Unlock All\"", "wait 0.1"));
		Assert.Equal ("$2.99", Play.Text ("Price Unlock All"));
		Assert.Equal (0, PlayerPrefs.GetInt (IAPCollections.unlockalllevelsId));

		// Makes only the next purchase go through.
		StoreInventory.PayNextPurchase ();
		play.Do ("tap \"Unlock All\"", "wait 0.1");
		Assert.Equal ("purchased", Play.Text ("Price Unlock All"));
		Assert.True (Play.Active ("More Levels"));
		// Unlocking every level shows More Levels and moves Locked from 5 up to 26. The refund
		// below moves it back to 5.
		Assert.Equal (26, Play.Y ("Locked"));

		play.Do ("tap Refund", "wait 0.1");
		Assert.Equal ("$2.99", Play.Text ("Price Unlock All"));
		Assert.Equal (0, PlayerPrefs.GetInt (IAPCollections.unlockalllevelsId));
		Assert.Equal (5, Play.Y ("Locked"));
	}

	[Fact]
	public void RefundIsRefusedPastTheRefundTime () {
		Play play = Menu ();
		StoreInventory.PayNextPurchase ();
		play.Do ("tap \"Remove Ads\"", "wait 0.1");
		// Moves the last purchase time 49 hours into the past, which is beyond the refund time.
		PlayerPrefs.SetString (GROWController.KEY_LAST_PURCHASE_TIME, DateTime.UtcNow.AddHours (-49).Ticks.ToString ());
		Assert.Contains ("Cannot refund", play.Do ("tap Refund", "wait 0.1"));
		Assert.Equal ("purchased", Play.Text ("Price Remove Ads"));
	}

	[Fact]
	public void MarketRefundResetsTheItem () {
		Play play = Menu ();
		StoreInventory.PayNextPurchase ();
		play.Do ("tap \"Remove Ads\"", "wait 0.1");
		// Raises the store's refund event directly. The wait afterwards lets the handler's work
		// finish before the checks run.
		StoreEvents.OnMarketRefund (IAPCollections.removeads);
		play.Do ("wait 0.1");
		Assert.Equal ("$1.99", Play.Text ("Price Remove Ads"));
		Assert.Equal (0, PlayerPrefs.GetInt (IAPCollections.removeadsId));
	}

	[Fact]
	public void BothSingleItemsMarkTheBundlePurchased () {
		Play play = Menu ();
		StoreInventory.PayNextPurchase ();
		play.Do ("tap \"Remove Ads\"", "wait 0.1");
		// After only one single item is bought, the bundle still shows its price.
		Assert.Equal ("$3.99", Play.Text ("Price Unlock And Remove Ads"));
		StoreInventory.PayNextPurchase ();
		play.Do ("tap \"Unlock All\"", "wait 0.1");
		Assert.Equal ("purchased", Play.Text ("Price Unlock And Remove Ads"));
		// Once both single items are owned, tapping the bundle prints no store output.
		Assert.DoesNotContain ("SOOMLA", play.Do ("tap \"Unlock And Remove Ads\""));
	}

	/// <summary>
	/// A launch with the sharing wait over, prefs and the account's posts kept in files.
	/// </summary>
	static Play Launch (string prefs, string privacy) {
		Play play = new Play ();
		string config = Path.GetTempFileName ();
		// Writes a temporary copy of the config with the share wait set to zero hours, so the
		// share can be used at once.
		File.WriteAllText (config, File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "config.json")).Replace ("\"HoursToUnlockFBShare\": 24", "\"HoursToUnlockFBShare\": 0"));
		Environment.SetEnvironmentVariable ("PARSE_CONFIG", config);
		// Each Play clears these variables, so they are set again on every launch. Because the
		// prefs and posts live in files, they carry from one launch into the next.
		Environment.SetEnvironmentVariable ("PLAYERPREFS", prefs);
		Environment.SetEnvironmentVariable ("FB_POSTS", prefs + ".posts");
		Environment.SetEnvironmentVariable ("FB_SHARE_PRIVACY", privacy);
		Play.Returning ();
		play.Do ("load Level", "wait 0.5");
		return play;
	}

	[Fact]
	public void SharingAPublicPostRemovesAdsAndIsCheckedAgainAtTheNextLaunch () {
		string prefs = Path.GetTempFileName ();
		Play play = Launch (prefs, null);
		play.Do ("tap Butterfly", "tap \"FB Share\"");
		Assert.True (Play.Active ("Menu FB Share"));
		string log = play.Do ("tap Share", "wait 0.2");
		Assert.Contains ("PARSE saved UserInfo {\"email\":\"player@example.com\"}", log);
		Assert.True (Play.Active ("Share Success"));
		play.Do ("tap Back");
		Assert.Equal ("purchased", Play.Text ("Price Remove Ads"));

		// On relaunch the stored public post is checked again. While it stays public, no dialog
		// opens and the post counts as shared.
		play = Launch (prefs, null);
		Assert.False (Play.Active ("Dialog"));
		Assert.True (FacebookController.POST_SHARED);

		// Changing the post's privacy to private makes the next launch reopen the share menu with
		// an "Only me" error and clear the shared flag.
		File.WriteAllText (prefs + ".posts", File.ReadAllText (prefs + ".posts").Replace ("EVERYONE", "SELF"));
		play = Launch (prefs, null);
		Assert.True (Play.Active ("Menu FB Share"));
		Assert.Contains ("\"Only me\"", Play.Text ("Share Error"));
		Assert.Equal (0, PlayerPrefs.GetInt (FacebookController.KEY_PUBLIC_POST_SHARED));

		// An empty posts file while the shared flag is still set leads to the deleted-post
		// message.
		File.WriteAllText (prefs + ".posts", "");
		PlayerPrefs.SetInt (FacebookController.KEY_PUBLIC_POST_SHARED, 1);
		play = Launch (prefs, null);
		Assert.StartsWith ("Your post maybe deleted", Play.Text ("Share Error"));
	}

	[Fact]
	public void APostNotSharedInPublicShowsWhy () {
		// A share privacy of SELF makes the post private, so the share fails and no post id is
		// saved.
		Play play = Launch (Path.GetTempFileName (), "SELF");
		play.Do ("tap Butterfly", "tap \"FB Share\"", "tap Share", "wait 0.2");
		Assert.Contains ("\"Only me\"", Play.Text ("Share Error"));
		Assert.False (Play.Active ("Share Success"));
		Assert.False (FacebookController.POST_SHARED);
		Assert.Equal ("", PlayerPrefs.GetString (FacebookController.KEY_PUBLIC_POST_ID));
	}

	[Fact]
	public void BeforeTheUnlockHoursTheShareMenuWaitsWithACountdown () {
		Play play = Menu ();
		play.Do ("tap \"FB Share\"", "wait 1");
		Assert.True (Play.Active ("Menu FB Share Waiting"));
		// The pattern allows 50 to 59 seconds left of the last minute of a full day, which covers
		// the time the run takes.
		Assert.Matches ("^0d 23h 59m 5[0-9]s$", Play.Text ("Countdown"));
	}
}
