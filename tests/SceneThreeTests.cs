/*
 * Plays level 7, a climb in three lanes with the camera following the panda at a fixed offset.
 * Swipes move the panda one lane, and a swipe toward a vulnerable wolf strikes it. Coins raise the
 * score, and missed coins cost stars. A wolf's attack or a bomb kills the panda and reloads the
 * scene with the score kept. Climb steps the game in frames of about 1/60 s, swiping at any
 * vulnerable wolf, until the level completes, the panda dies or 1800 steps pass.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneThreeTests {
	static PandaUp Panda () {
		return Play.Get<PandaUp> ("Panda");
	}

	/// <summary>
	/// A drag across the middle fifth of the screen, from 0.4 to 0.6 for right and reversed for
	/// left.
	/// </summary>
	static string Swipe (bool right) {
		return right ? "drag 0.4 0.5 0.6 0.5" : "drag 0.6 0.5 0.4 0.5";
	}

	/// <summary>
	/// Plays on: each wolf that turns vulnerable in another lane is struck by a swipe toward it.
	/// </summary>
	static void Climb (Play play) {
		// 1800 steps of 0.0167 s cap a climb at about 30 seconds.
		for (int i = 0; i < 1800 && !Play.Get<Animator> ("Level Complete").bools.ContainsKey ("open") && Panda ().alive; i++) {
			Scene3Wolf wolf = Player.objects.Select (o => o.GetComponent<Scene3Wolf> ()).FirstOrDefault (w => w != null && w.vunerable);
			// The swipe goes toward the wolf's lane, judged by comparing xIndex with the panda's.
			play.Do (wolf == null ? "wait 0.0167" : Swipe (wolf.xIndex > Panda ().xIndex));
		}
	}

	[Fact]
	public void ThePandaClimbsSwipesStrikesAndCompletesTheLevel () {
		Play play = Play.Level (7);
		// The camera-to-panda offset taken at load must still hold after the panda has climbed.
		float offset = Play.Y ("Main Camera") - Play.Y ("Panda");
		play.Do ("wait 0.5");
		Assert.True (Play.Y ("Panda") > -1.5f);
		Assert.Equal (offset, Play.Y ("Main Camera") - Play.Y ("Panda"), 2);
		play.Do (Swipe (true), "wait 0.3");
		// One right swipe from the middle lane gives xIndex 2, at x 1.5.
		Assert.Equal (2, Panda ().xIndex);
		Assert.Equal (1.5f, Play.Find ("Panda").transform.position.x, 2);
		play.Do ("hit Panda Coin");
		Assert.Equal ("1", Play.Text ("Score"));
		Climb (play);
		Assert.True (Play.Get<Animator> ("Level Complete").bools["open"]);
		Assert.Contains ("shake", Play.Get<Animator> ("Main Camera").triggers);
		Assert.Contains (Play.Get<LevelComplete> ("Level Complete").star, new[] { 1, 2 });
		Assert.Equal (Play.Get<LevelComplete> ("Level Complete").star, PlayerPrefs.GetInt (LevelSelector.STAR_PRE + 6));
	}

	[Fact]
	public void StarsFallWithMissedCoins () {
		foreach (int missed in new[] { 0, 3, 4 }) {
			Play play = Play.Level (7);
			Scene3Score score = Play.Get<Scene3Score> ("Score");
			int total = Player.objects.Count (o => o.name == "Coin");
			// Credits all but the missed coins before climbing: 0 missed gives 3 stars, 3 gives 2
			// and 4 gives 1.
			score.Increase (total - missed);
			Climb (play);
			Assert.Equal (missed == 0 ? 3 : missed <= 3 ? 2 : 1, Play.Get<LevelComplete> ("Level Complete").star);
		}
	}

	[Fact]
	public void ASwipeStrikesOnlyTowardItsSideAndLanesEndAtTheEdges () {
		Play play = Play.Level (7);
		play.Do (Swipe (false), "wait 0.3");
		Assert.Equal (0, Panda ().xIndex);
		play.Do (Swipe (false), "wait 0.3");
		// A second left swipe from lane 0 leaves the panda in lane 0 at x -1.5.
		Assert.Equal (0, Panda ().xIndex);
		Assert.Equal (-1.5f, Play.Find ("Panda").transform.position.x, 2);
		play.Until (() => Player.objects.Any (o => o.GetComponent<Scene3Wolf> () != null && o.GetComponent<Scene3Wolf> ().vunerable && o.GetComponent<Scene3Wolf> ().xIndex > 0));
		Scene3Wolf wolf = Player.objects.Select (o => o.GetComponent<Scene3Wolf> ()).First (w => w != null && w.vunerable && w.xIndex > 0);
		// Swiping away from the wolf leaves it alive; swiping toward it destroys it and moves the
		// panda into its lane.
		play.Do (Swipe (false));
		Assert.True (wolf != null);
		play.Do (Swipe (true));
		Assert.True (wolf == null);
		Assert.Equal (wolf.xIndex, Panda ().xIndex);
	}

	[Fact]
	public void AnAttackingWolfReloadsTheSceneWithTheScoreCarried () {
		Play play = Play.Level (7);
		play.Do ("hit Panda Coin", "hit Panda Coin");
		// Idles for up to 900 frames, about 15 seconds, until a wolf's attack kills the panda.
		for (int i = 0; i < 900 && Panda ().alive; i++) {
			play.Do ("wait 0.0167");
		}
		Assert.Contains ("attack", Player.objects.First (o => o.name == "Wolf(Clone)").GetComponent<Animator> ().triggers);
		string log = play.Do ("wait 1");
		Assert.Contains ("Loaded scene Scene 3", log);
		Assert.Equal ("2", Play.Text ("Score"));
		// After the reload the two coins are still counted and the guide stays hidden.
		Assert.False (Play.Active ("Guide"));
	}

	[Fact]
	public void ABombExplodesAndReloads () {
		Play play = new Play ();
		Play.Returning ();
		// Loads the map, opens the level on Stone 9 and starts it, where a bomb is already
		// present.
		play.Do ("load Level", "wait 0.5", "tap \"Stone 9\"", "wait 1.2", "tap Start", "wait 1");
		Animator bomb = Play.Get<Animator> ("Bomb(Clone)");
		play.Do ("hit Panda Bomb(Clone)");
		Assert.Contains ("explode", bomb.triggers);
		Assert.False (Panda ().alive);
		Assert.Contains ("Loaded scene Scene 3", play.Do ("wait 1.3"));
	}
}
