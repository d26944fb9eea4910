/*
 * Plays level 16, a fight against a ship that fires balls and torch ships at the panda. A ball
 * hitting the panda makes it spin, and only then does releasing a drag fire a reflect ball along
 * the Fire Direction. Reflect balls hitting the ship lower its health bar, by less the farther the
 * aim is from the centre. At zero hp the ship dies and the level completes, with stars set by
 * shootCount. A second ball or a torch ship kills the panda and reloads the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneSixTests {
	/// <summary>
	/// A ball hits the panda, which spins; a drag aims and its release fires a reflect ball.
	/// </summary>
	static void Fire (Play play, string x = "0.5") {
		play.Until (() => Play.Count ("Ball(Clone)") > 0);
		// The drag's x sets the aim, and its y of 0.9 is near the top of the screen.
		play.Do ("hit Panda \"Ball Collider\"", "drag Game " + x + " 0.9");
	}

	[Fact]
	public void ReflectedBallsBringTheShipDownAndCompleteTheLevel () {
		Play play = Play.Level (16);
		Ship ship = Play.Get<Ship> ("Ship");
		Assert.Equal (1, Play.Count ("Ball(Clone)"));
		play.Do ("wait 3");
		Assert.True (Play.Count ("Torch Ship(Clone)") > 0);
		Vector3 torch = Play.Find ("Torch Ship(Clone)").transform.position;
		play.Do ("wait 0.5");
		// A torch ship rises after it spawns.
		Assert.True (Play.Find ("Torch Ship(Clone)").transform.position.y > torch.y);
		play.Do ("hit Panda \"Ball Collider\"");
		Assert.True (Play.Get<Panda6> ("Panda").spin);
		play.Do ("drag Game 0.8 0.8");
		Assert.Equal (1, Play.Get<Scene6GameController> ("Game").shootCount);
		// Aiming right at 0.8 leaves the Fire Direction's z angle above 300 degrees, a small
		// clockwise turn.
		Assert.True (Play.Find ("Fire Direction").transform.eulerAngles.z > 300);
		// All aiming dots are hidden once the shot is fired, and the reflect ball takes the Fire
		// Direction's rotation.
		Assert.All (Player.objects.Where (o => o.name == "Dot(Clone)"), d => Assert.False (d.activeSelf));
		Assert.Equal (Play.Find ("Fire Direction").transform.eulerAngles, Play.Find ("Reflect Ball(Clone)").transform.eulerAngles);
		play.Do ("hit \"Torch Ship(Clone)\" \"Reflect Ball Collider\"", "wait 0.1");
		Assert.Equal (0, Play.Count ("Reflect Ball(Clone)"));
		Assert.True (Play.Count ("Explosion(Clone)") > 0);
		// Four more ship hits bring hp and the bar's x scale to 0, trigger "die" and clear every
		// torch ship.
		for (int i = 0; i < 4; i++) {
			Fire (play);
			play.Do ("hit Ship \"Reflect Ball Collider\"");
		}
		Assert.Equal (0, ship.healthBar.hp);
		Assert.Equal (0, Play.Find ("Bar").transform.localScale.x);
		Assert.Contains ("die", Play.Get<Animator> ("Ship").triggers);
		Assert.Equal (0, Play.Count ("Torch Ship(Clone)"));
		play.Do ("wait 1.6");
		Assert.Equal (3, Play.Get<LevelComplete> ("Level Complete").star);
		Assert.Equal (3, PlayerPrefs.GetInt (LevelSelector.STAR_PRE + 15));
	}

	[Fact]
	public void TheShipFiresFasterAsTheFightGoesOn () {
		Play play = Play.Level (16);
		play.Do ("wait 6");
		int early = Play.Count ("Ball(Clone)");
		play.Do ("wait 18");
		int before = Play.Count ("Ball(Clone)");
		play.Do ("wait 6");
		Assert.True (Play.Count ("Ball(Clone)") - before > early);
	}

	[Fact]
	public void DamageFallsFromTheCentreToTheEdge () {
		Play play = Play.Level (16);
		HealthBar bar = Play.Get<HealthBar> ("Health Bar");
		// last starts at 31, so the first hit must do 10 to 30. Each aim farther from the centre
		// must then do at least 10 and less than the one before, matching the Damage Text.
		int last = 31;
		foreach (string x in new[] { "0.5", "0.62", "0.7" }) {
			Fire (play, x);
			int hp = bar.hp;
			play.Do ("wait 1.4", "hit Ship \"Reflect Ball Collider\"");
			Assert.InRange (hp - bar.hp, 10, last - 1);
			Assert.Equal ((hp - bar.hp).ToString (), Play.Text ("Damage Text(Clone)"));
			last = hp - bar.hp;
		}
	}

	[Fact]
	public void AReleaseWithoutSpinFiresNothing () {
		Play play = Play.Level (16);
		// No ball has hit the panda, so it is not spinning and the release fires nothing.
		play.Do ("drag Game 0.5 0.8");
		Assert.Equal (0, Play.Count ("Reflect Ball(Clone)"));
		Assert.Equal (0, Play.Get<Scene6GameController> ("Game").shootCount);
	}

	[Fact]
	public void ManyShotsEarnFewerStars () {
		foreach (int shots in new[] { 100, 121 }) {
			Play play = Play.Level (16);
			// shootCount starts at 100 or 121, and the four shots raise it to 104 for 2 stars or
			// 125 for 1.
			Play.Get<Scene6GameController> ("Game").shootCount = shots;
			for (int i = 0; i < 4; i++) {
				Fire (play);
				play.Do ("hit Ship \"Reflect Ball Collider\"");
			}
			play.Do ("wait 1.6");
			Assert.Equal (shots <= 120 ? 2 : 1, Play.Get<LevelComplete> ("Level Complete").star);
		}
	}

	[Fact]
	public void ASecondBallOrATorchShipKillsThePandaAndTheSceneReloads () {
		Play play = Play.Level (16);
		// The first ball hit only makes the panda spin; the second, two seconds later, kills it
		// and shows an interstitial.
		play.Do ("wait 2", "hit Panda \"Ball Collider\"", "wait 2");
		string log = play.Do ("hit Panda \"Ball Collider\"", "wait 1.6");
		Assert.Contains ("APPODEAL showed an interstitial", log);
		Assert.Contains ("Loaded scene Scene 6", log);

		// Start is tapped after the reload to play again, and then contact with a torch ship kills
		// too.
		play.Do ("tap Start", "wait 5");
		Assert.Contains ("Loaded scene Scene 6", play.Do ("hit Panda \"Torch Ship(Clone)\"", "wait 1.6"));
	}
}
