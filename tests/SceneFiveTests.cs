/*
 * Plays the boat level behind stones 13 and 15. It checks that taps switch the boat's direction,
 * that coins score, that hazards sink the boat, and how the star count follows from the coins
 * missed. Play.Until steps frames until a condition holds, for at most 30 seconds of game time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneFiveTests {
	static Animator Boat () {
		return Play.Get<Animator> ("Boat");
	}

	static bool Complete () {
		// The level is counted as finished once the Level Complete animator has been given its
		// "open" bool.
		return Play.Get<Animator> ("Level Complete").bools.ContainsKey ("open");
	}

	[Fact]
	public void TheBoatZigzagsCollectsCoinsAndGoesStraightAtTheEnd () {
		Play play = Play.Level (13);
		// The boat starts heading right. Each tap on Game flips its trigger and the sign of its
		// horizontal speed.
		Assert.Equal ("go right", Boat ().triggers.Last ());
		Assert.True (Play.Get<Rigidbody2D> ("Boat").velocity.x > 0);
		play.Do ("tap Game");
		Assert.Equal ("go left", Boat ().triggers.Last ());
		Assert.True (Play.Get<Rigidbody2D> ("Boat").velocity.x < 0);
		Assert.True (Play.Y ("Coin Row(Clone)") > Play.Y ("Main Camera"));
		play.Do ("hit Boat Coin");
		Assert.Equal ("1", Play.Text ("Score"));
		Assert.True (Play.Get<AudioSource> ("Coin Sound(Clone)").isPlaying);
		Assert.All (Player.objects.Where (o => o.name == "Boat Wave(Clone)"), w => Assert.True (w.transform.position.y < Play.Y ("Boat")));
		// At the end the boat's trigger is "go", and later taps leave it unchanged. The stars
		// earned are saved under index 12 for stone 13.
		play.Until (Complete);
		Assert.Equal ("go", Boat ().triggers.Last ());
		int star = Play.Get<LevelComplete> ("Level Complete").star;
		Assert.Equal (star, PlayerPrefs.GetInt (LevelSelector.STAR_PRE + 12));
		play.Do ("tap Game");
		Assert.Equal ("go", Boat ().triggers.Last ());
		// A Reload count of 2 is set before Continue, and Continue sets it back to 0.
		PlayerPrefs.SetInt ("Reload", 2);
		play.Do ("event \"Level Complete\" ShowMarks", "wait 2", "tap Continue", "wait 1.2");
		Assert.Equal (0, PlayerPrefs.GetInt ("Reload"));
	}

	[Fact]
	public void ACrocodileLungesSinksTheBoatAndTheSceneReloadsWithTheScore () {
		Play play = new Play ();
		Play.Returning ();
		// The Reload count of 2 shows up as the third field of the score event logged at start.
		PlayerPrefs.SetInt ("Reload", 2);
		string log = play.Do ("load Level", "wait 0.5", "tap \"Stone 15\"", "wait 1.2", "tap Start", "wait 1.6");
		Assert.Contains ("GA event: Score / Level 5-3 / 2 / 0", log);
		play.Do ("hit Boat Coin");
		play.Until (() => Play.Find ("Crocodile") != null);
		// The crocodile hit shows an interstitial, kills the crocodile and stops its pool. It
		// leaves the boat no more than 0.2 above the crocodile.
		log = play.Do ("hit Boat Crocodile", "wait 0.2");
		Assert.Contains ("APPODEAL showed an interstitial", log);
		Assert.Contains ("kill", Play.Get<Animator> ("Crocodile").triggers);
		Assert.True (Play.Get<Animator> ("Crocodile Pool(Clone)").stopped);
		Assert.InRange (Play.Y ("Boat") - Play.Y ("Crocodile"), 0, 0.2f);
		play.Do ("tap Game");
		Assert.Equal ("die", Boat ().triggers.Last ());
		// ResetGame reloads Scene 5, and the score of 1 from before the crash is kept.
		log = play.Do ("event Boat ResetGame", "wait 0.1");
		Assert.Contains ("Loaded scene Scene 5", log);
		Assert.Equal ("1", Play.Text ("Score"));
	}

	[Fact]
	public void ThornsSinkTheBoat () {
		Play play = Play.Level (13);
		play.Until (() => Play.Find ("Thorns(Clone)") != null);
		play.Do ("hit Boat Thorns(Clone)");
		Assert.Equal ("die", Boat ().triggers.Last ());
		Assert.True (Play.Get<Rigidbody2D> ("Boat").velocity.y < 0.5f);
	}

	[Fact]
	public void StarsFallWithMissedCoins () {
		foreach (int missed in new[] { 0, 4, 5 }) {
			Play play = Play.Level (13);
			Scene5Enemies enemies = Play.Get<Scene5Enemies> ("Enemies");
			// Waits until every enemy has passed, then scores every Coin object except the chosen
			// number of missed ones.
			play.Until (() => enemies.length == 0);
			Play.Get<Scene3Score> ("Score").Increase (Player.objects.Count (o => o.name == "Coin") - missed);
			play.Until (Complete);
			// Zero missed coins give 3 stars, up to four missed give 2, and five missed give 1.
			// For example, missed = 4 gives 2 stars.
			Assert.Equal (missed == 0 ? 3 : missed <= 4 ? 2 : 1, Play.Get<LevelComplete> ("Level Complete").star);
		}
	}
}
