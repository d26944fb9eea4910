/*
 * Plays the first scene's levels, where enemies come from the left or the right. A tap on one half
 * of the screen attacks the vulnerable enemies on that side, and timed design steps change which
 * enemy types spawn. The tests cover scoring and the kill effect, star saving, and the map stone
 * that shows the earned stars. They also cover a wolf kill ending the run, play after the design
 * ends, and the Score star rule. Enemies() is evaluated again whenever a test needs the current
 * crowd.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneOneTests {
	/// <summary>
	/// Reads components afresh on each call, so destroyed or inactive enemies drop out; Unity's
	/// overloaded == makes destroyed components compare equal to null.
	/// </summary>
	static Enemy[] Enemies () {
		return Player.objects.Select (o => o.GetComponent<Enemy> ()).Where (e => e != null && e.gameObject.activeInHierarchy).ToArray ();
	}

	[Fact]
	public void ALevelIsPlayedFromTheMapToItsStars () {
		Play play = Play.Level (1);
		Assert.False (Play.Active ("Start"));
		// Waits for at least two vulnerable left-side enemies, so the left tap at x 0.2 scores at
		// least 2 and shows an effect ending in Kill.
		play.Until (() => Enemies ().Count (e => e.vunerable && !e.rightSide) >= 2);
		play.Do ("tap 0.2 0.5");
		Assert.True (int.Parse (Play.Text ("Score")) >= 2);
		Assert.Contains (Player.objects, o => o.name == "Score Effect(Clone)" && o.GetComponent<TextMesh> ().text.EndsWith ("Kill"));
		// After nine more seconds a right tap ends play; "open" on the Level Complete animator
		// means the results show, and level 1's stars sit under STAR_PRE plus 0.
		play.Do ("wait 9", "tap 0.8 0.5", "wait 0.1");
		Assert.True (Play.Get<Animator> ("Level Complete").bools["open"]);
		int stars = Play.Get<LevelComplete> ("Level Complete").star;
		Assert.Equal (stars, PlayerPrefs.GetInt (LevelSelector.STAR_PRE + 0));
		// Fires the ShowMarks animation event directly, and Continue then returns to the map.
		// There the first stone's child is named after the star count, e.g. "1 Star(Clone)" or "3
		// Stars(Clone)".
		play.Do ("event \"Level Complete\" ShowMarks", "wait 2", "tap Continue", "wait 1.2");
		Assert.Equal (stars + (stars == 1 ? " Star" : " Stars") + "(Clone)", Play.Find ("Stone 1").transform.GetChild (0).gameObject.name);
	}

	[Fact]
	public void AWolfsKillEndsTheRunWithResultsAndAnInterstitial () {
		Play play = Play.Level (2);
		play.Do ("tap 0.2 0.5", "wait 4");
		play.Until (() => Enemies ().Any (e => e is Wolf));
		// Kill is sent to the first wolf as an animation event instead of waiting for its attack.
		string log = play.Do ("event \"" + Enemies ().First (e => e is Wolf).name + "\" Kill", "wait 1.2");
		Assert.Contains ("APPODEAL showed an interstitial", log);
		Assert.True (Play.Active ("Start"));
		Assert.Equal ("Miss: 1", Play.Text ("Miss"));
		Assert.Equal ("Multiple Kill: 0", Play.Text ("Multiple Kill"));
		// After the run ends, the panda body and the camera are back at y 0 to one decimal place.
		Assert.Equal (0, Play.Y ("Panda Body"), 1);
		Assert.Equal (0, Play.Y ("Main Camera"), 1);
	}

	[Fact]
	public void AFallAfterTheDesignEndsLeavesTheNextRunToPlay () {
		Play play = Play.Level (5);
		// By 6.5 seconds level 5's design has ended; the tap and wait that follow bring back the
		// Start button for another run.
		play.Do ("wait 6.5");
		Assert.True (Play.Get<Enemies> ("Enemies").endDesign);
		play.Do ("tap 0.8 0.5", "wait 3");
		Assert.True (Play.Active ("Start"));
		play.Do ("tap Start", "wait 1.6");
		Enemy wolf = Enemies ().First (e => e is Wolf);
		// The wolf is made vulnerable by event and then tapped on its own side. It is destroyed,
		// yet the level stays open and level 5 keeps zero stars.
		play.Do ("event \"" + wolf.name + "\" Vunerable", wolf.rightSide ? "tap 0.8 0.5" : "tap 0.2 0.5", "wait 0.1");
		Assert.True (wolf == null);
		Assert.False (Play.Get<Animator> ("Level Complete").bools.ContainsKey ("open"));
		Assert.Equal (0, PlayerPrefs.GetInt (LevelSelector.STAR_PRE + 4));
	}

	[Fact]
	public void DesignStepsReadDoubledSpacesAndSwitchEnemyTypes () {
		Play play = Play.Level (2);
		Enemies enemies = Play.Get<Enemies> ("Enemies");
		// enable holds one flag per enemy type; level 2 starts with the first two on, and the step
		// at 3.1 seconds switches to the third and fourth with spawnRate 1.
		Assert.Equal (new[] { true, true, false, false, false, false }, enemies.enable);
		play.Do ("wait 3.1");
		Assert.Equal (new[] { false, false, true, true, false, false }, enemies.enable);
		Assert.Equal (1, enemies.spawnRate);
	}

	[Fact]
	public void AnAttackHitsVulnerableEnemiesOnItsSideOnly () {
		Play play = Play.Level (5);
		play.Until (() => Enemies ().Any (e => e is Wolf && e.rightSide) && Enemies ().Any (e => e is Wolf && !e.rightSide));
		Wolf left = Play.Get<Wolf> ("Wolf Left(Clone)");
		Wolf right = Play.Get<Wolf> ("Wolf Right(Clone)");
		// The right wolf turns vulnerable and then safe again, so the right tap kills nothing, and
		// the left wolf is untouched because it is on the other side.
		play.Do ("event \"Wolf Left(Clone)\" Vunerable", "event \"Wolf Right(Clone)\" Vunerable", "event \"Wolf Right(Clone)\" Safe", "tap 0.8 0.5", "wait 0.3");
		Assert.True (left != null && right != null);
		// With the right wolf vulnerable again the tap goes left, so only the left wolf dies and a
		// Wolf Death effect appears.
		play.Do ("event \"Wolf Right(Clone)\" Vunerable", "tap 0.2 0.5", "wait 0.1");
		Assert.True (left == null);
		Assert.True (right != null);
		Assert.Contains (Player.objects, o => o.name == "Wolf Death(Clone)");
	}

	[Fact]
	public void AStackSpawnsFiveApartAndItsPassingForcesTheNextStep () {
		Play play = Play.Level (3);
		Enemies enemies = Play.Get<Enemies> ("Enemies");
		play.Do ("wait 3.1");
		// Jump-requiring enemies are sorted by height; the stack is two of them, 5 units apart to
		// two decimals.
		float[] stack = Enemies ().Where (e => e.requireJump).Select (e => e.transform.position.y).OrderBy (y => y).ToArray ();
		Assert.Equal (2, stack.Length);
		Assert.Equal (5, stack[1] - stack[0], 2);
		// Seven more seconds let the stack pass, after which the first enemy type is enabled again
		// and colapseGenerateTime is -1.
		play.Do ("wait 7");
		Assert.True (enemies.enable[0]);
		Assert.Equal (-1, enemies.colapseGenerateTime);
	}

	[Fact]
	public void StarsCountOneForTheLevelOneForFewMissesOneForAMultiKill () {
		Play play = Play.Level (1);
		Score score = Play.Get<Score> ("Score");
		// Traced with the rule in the test name, with missStar 1 and multipleStar 3. One miss with
		// a multi-kill of 2 gives 1+1+0 = 2. Two misses with 3 give 1+0+1 = 2. After ResetScore,
		// no misses with 3 give 3.
		score.missStar = 1;
		score.multipleStar = 3;
		score.Miss ();
		score.IncreaseScore (2);
		score.CompleteLevel ();
		Assert.Equal (2, Play.Get<LevelComplete> ("Level Complete").star);
		score.Miss ();
		score.IncreaseScore (3);
		score.CompleteLevel ();
		Assert.Equal (2, Play.Get<LevelComplete> ("Level Complete").star);
		score.ResetScore ();
		score.IncreaseScore (3);
		score.CompleteLevel ();
		Assert.Equal (3, Play.Get<LevelComplete> ("Level Complete").star);
	}
}
