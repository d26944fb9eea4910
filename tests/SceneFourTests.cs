/*
 * Drives level 10 through the Play harness and checks its rules. Wolves are killed only by a
 * rolling panda, and each kill adds to the score. After three kills the level-complete screen
 * opens. A standing panda that meets a wolf dies, and the scene reloads with the score kept. A
 * wolf scores only once. Bombs that touch the platform drift upward and kill on contact. Each test
 * waits with Until for spawned clones before acting, since wolves, stars and bombs appear over
 * time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneFourTests {
	[Fact]
	public void RollingIntoEveryWolfCompletesTheLevelWithTheStarsEaten () {
		Play play = Play.Level (10);
		Scene4Enemies enemies = Play.Get<Scene4Enemies> ("Enemies");
		play.Until (() => Play.Count ("Star(Clone)") > 0);
		// Both star clones are hit before the first wolf arrives; the end of the test expects
		// exactly one star for the level.
		play.Do ("hit Panda Star(Clone)", "hit Panda Star(Clone)");
		for (int kills = 0; kills < 3; kills++) {
			// Waits until the wolf clones outnumber the kills so far, so each pass has a live wolf
			// to hit.
			play.Until (() => Play.Count ("Wolf(Clone)") > kills);
			// A drag from the left edge, a one-second pause, then a drag to the right is the input
			// that makes the panda roll, checked by the last animator trigger.
			play.Do ("drag Game 0.05 0.3", "wait 1", "drag Game 0.9 0.3");
			Assert.True (Play.Get<Animator> ("Panda").triggers.Last () == "roll");
			play.Do ("hit Panda Wolf(Clone)");
			Assert.Equal ((kills + 1).ToString (), Play.Text ("Score"));
		}
		Assert.Equal (0, enemies.wolfCount);
		Assert.True (Play.Get<Animator> ("Level Complete").bools["open"]);
		Assert.Equal (1, Play.Get<LevelComplete> ("Level Complete").star);
		// Level 10's stars are saved under STAR_PRE plus 9, one below the level number.
		Assert.Equal (1, PlayerPrefs.GetInt (LevelSelector.STAR_PRE + 9));
	}

	[Fact]
	public void StandingIntoAWolfKillsThePandaAndReloadsWithTheScore () {
		Play play = Play.Level (10);
		play.Until (() => Play.Count ("Wolf(Clone)") > 0);
		// Only this first hit can account for the score of 1 still shown after the reload at the
		// end.
		play.Do ("drag Game 0.9 0.3", "hit Panda Wolf(Clone)", "wait 1");
		play.Until (() => Play.Count ("Wolf(Clone)") > 1);
		play.Do ("wait 1");
		Assert.False (Play.Get<Animator> ("Panda").triggers.Last () == "roll");
		// Do returns the log written by its commands; 1.6 seconds gives the scene time to reload.
		string log = play.Do ("hit Panda Wolf(Clone)", "wait 1.6");
		Assert.Contains ("Loaded scene Scene 4", log);
		Assert.Equal ("1", Play.Text ("Score"));
	}

	[Fact]
	public void ARollNeedsTheDelayAndAWolfCountsOnce () {
		Play play = Play.Level (10);
		play.Until (() => Play.Count ("Wolf(Clone)") > 0);
		PandaSnow panda = Play.Get<PandaSnow> ("Panda");
		Scene4Wolf wolf = Play.Get<Scene4Wolf> ("Wolf(Clone)");
		// The second Die call on the same wolf changes nothing: the score stays at 1, wolfCount at
		// 2, and the level-complete screen stays shut.
		wolf.Die (panda);
		wolf.Die (panda);
		Assert.Equal ("1", Play.Text ("Score"));
		Assert.Equal (2, Play.Get<Scene4Enemies> ("Enemies").wolfCount);
		Assert.False (Play.Get<Animator> ("Level Complete").bools.ContainsKey ("open"));
		// A tiny drag without the one-second pause still moves the panda past x -1.49 but must not
		// produce a roll trigger.
		play.Do ("drag 0.25 0.3 0.2567 0.3", "wait 0.5");
		Assert.True (Play.Find ("Panda").transform.position.x > -1.49f);
		Assert.DoesNotContain ("roll", Play.Get<Animator> ("Panda").triggers);
	}

	[Fact]
	public void BombsDriftOffThePlatformAndKillOnContact () {
		Play play = Play.Level (10);
		play.Until (() => Play.Count ("Bomb(Clone)") > 0);
		Rigidbody2D bomb = Play.Get<Rigidbody2D> ("Bomb(Clone)");
		// Touching the platform turns the bomb into a drifter: zero gravity, its CircleCollider2D
		// removed and an upward velocity.
		play.Do ("hit Bomb(Clone) Platform");
		Assert.Equal (0, bomb.gravityScale);
		Assert.Null (bomb.GetComponent<CircleCollider2D> ());
		Assert.True (bomb.velocity.y > 0);
		// Waits for a second bomb or for the first to be destroyed, then for a bomb that still has
		// its collider, so the contact hit lands on a live bomb.
		play.Until (() => Play.Count ("Bomb(Clone)") > 1 || bomb == null);
		play.Until (() => Play.Count ("Bomb(Clone)") > 0 && Play.Find ("Bomb(Clone)").GetComponent<CircleCollider2D> () != null);
		Assert.Contains ("Loaded scene Scene 4", play.Do ("hit Bomb(Clone) Panda", "wait 1.6"));
	}
}
