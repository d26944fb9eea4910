// "Scene 1", levels 0-5: the panda fights rocks, wolves and falling stacks by tapping a side.
using UnityEngine;
using static Make;

public static class SceneOne {
	/// <summary>
	/// There is one string per level in order, and group.levels is sized by how many strings there
	/// are.
	/// </summary>
	static string[] designs = {
		"4 3 1, 4 2 1 1",
		"3 1 1 1, 6 1  0  0  1  1",
		"3 1 1 1, 8 0.25 0 0 0 0 1 1, 3 1 1 1",
		"5 1.5 1 1 1 1",
		"3 1 0 0 1 1, 2 1.5 0 0 0 0 1 1",
		"6 2 1 1 1 1, 2 1 0 0 0 0 1 1"
	};

	public static void Build () {
		GameObject cam = Obj ("Main Camera", null, 0, 0, -10);
		AudioSource music = GameScene.Camera (cam);
		// This camera body, with drag 10, is the Rigidbody2D the panda gets as cam.
		cam.Body (0, 10);

		Obj ("Ground", null, 0, -1).Box (8, 1);
		// The gravity body and the solid box sit on Panda Body, while the Panda script and its
		// Animator sit on the child. Host.Collider finds no collider for "Panda", so contacts must
		// name "Panda Body".
		GameObject body = Obj ("Panda Body");
		body.Body (1);
		body.Box ();
		GameObject pandaObject = Obj ("Panda", body);
		Animator pandaAnim = pandaObject.Add<Animator> ();
		Panda panda = pandaObject.Add<Panda> ();
		panda.cam = cam.GetComponent<Rigidbody2D> ();
		panda.tracker = Particle ("Tracker", 0.5f);
		panda.jumpEffect = Particle ("Jump Effect", 0.5f);
		panda.audioLanding = Sound ("Landing Sound", pandaObject);
		panda.audioGrunt = Sound ("Grunt Sound", pandaObject);
		// The Effect component lives on the panda object, and its smoke and power bursts are
		// half-second particles.
		panda.effect = pandaObject.Add<Effect> ();
		panda.effect.smoke = Particle ("Smoke", 0.5f);
		panda.effect.power = Particle ("Power", 0.5f);

		GameObject gameObject = Obj ("Game");
		GameController game = gameObject.Add<GameController> ();
		game.panda = pandaAnim;
		game.standSwipeLeft = new string[] { "punch left", "kick left" };
		game.standSwipeRight = new string[] { "punch right", "kick right" };
		game.restTime = 0.2f;
		game.audioBackground = music;
		game.audioDie = Sound ("Die Sound", gameObject);
		panda.game = game;

		// At (0, 10, 10) from the camera, the enemies sit at world (0, 10, 0).
		GameObject enemiesObject = Obj ("Enemies", cam, 0, 10, 10);
		Enemies enemies = enemiesObject.Add<Enemies> ();
		enemies.panda = panda;
		enemies.game = game;
		enemies.camAnimator = cam.GetComponent<Animator> ();
		// There are six flags, one for each entry of the enemies array below.
		enemies.enable = new bool[6];
		GameObject death = Obj ("Wolf Death");
		death.Add<AudioSource> ();
		DeathEffect effect = death.Add<DeathEffect> ();
		// The head and the tail each fall under gravity 1. They are given angles 45 to 135, power
		// 200 to 400, torque -100 to 100 and minY -10.
		effect.bodies = new Rigidbody2D[] { Obj ("Wolf Head", death).Body (1), Obj ("Wolf Tail", death).Body (1) };
		effect.fromAngle = 45;
		effect.toAngle = 135;
		effect.fromPower = 200;
		effect.toPower = 400;
		effect.fromTorque = -100;
		effect.toTorque = 100;
		effect.minY = -10;
		Prefab (death);
		// The order is rocks, then wolves, then stacks, each left before right.
		enemies.enemies = new GameObject[] {
			Rock ("Rock Left", false, false), Rock ("Rock Right", true, false),
			Wolf ("Wolf Left", false, death), Wolf ("Wolf Right", true, death),
			Rock ("Stack Left", false, true), Rock ("Stack Right", true, true)
		};
		game.enemies = enemies;

		GameObject scoreObject = Obj ("Score", cam, 0, 4, 9);
		scoreObject.Add<TextMesh> ();
		Score score = scoreObject.Add<Score> ();
		GameObject label = Obj ("Score Effect");
		label.Add<TextMesh> ();
		label.Add<AutoDestroy> ().timer = 1;
		score.effect = Prefab (label);
		GameObject miss = Obj ("Miss Effect");
		miss.Add<MissObject> ().text = miss.Add<TextMesh> ();
		miss.GetComponent<TextMesh> ().text = "Miss";
		miss.Add<AutoDestroy> ().timer = 1;
		score.missEffect = Prefab (miss);
		score.audioPunch = Sound ("Punch Sound", scoreObject);
		score.audioMiss = Sound ("Miss Sound", scoreObject);
		// These texts start without a parent; GameScene moves them under the menu, which gives
		// menu.buttons four entries.
		score.multipleKillText = Text ("Multiple Kill", null, 0, 1);
		score.missText = Text ("Miss", null, 0, 0.5f);
		game.score = score;
		enemies.score = score;

		// The two score texts are passed as extra objects, so the menu adopts them.
		GameScene common = new GameScene (cam, game, music, "Scene 1", score.multipleKillText.gameObject, score.missText.gameObject);
		game.menu = common.menu;
		score.levelComplete = common.complete;

		// One info text at (-2, 4.5) from the camera is shared by all six levels.
		TextMesh info = Text ("Level Info", cam, -2, 4.5f);
		GameObject levelsObject = Obj ("Levels");
		LevelGroup group = levelsObject.Add<LevelGroup> ();
		group.game = game;
		group.levelCompletedText = common.completedText;
		group.levels = new Level[designs.Length];
		for (int i = 0; i < designs.Length; i++) {
			Level level = Obj ("Level " + (i + 1), levelsObject).Add<Level> ();
			level.panda = panda;
			level.game = game;
			level.enemies = enemies;
			level.info = info;
			level.designArea = designs[i];
			// Every level uses the same star settings, 3 and 2.
			level.missStar = 3;
			level.multipleStar = 2;
			group.levels[i] = level;
		}
	}

	/// <summary>
	/// A rock is a gravity-free body with a trigger box, placed at x 1.5 on the right or -1.5 on
	/// the left. It gets two blank sprites to swap between, and requireJump is set only for the
	/// stacks.
	/// </summary>
	static GameObject Rock (string name, bool right, bool stack) {
		GameObject g = Obj (name, null, right ? 1.5f : -1.5f, 0);
		g.Body (0);
		g.Box (1, 1, true);
		Rock rock = g.Add<Rock> ();
		rock.render = g.Sprite ();
		rock.sprites = new UnityEngine.Sprite[] { new UnityEngine.Sprite (), new UnityEngine.Sprite () };
		rock.rightSide = right;
		rock.requireJump = stack;
		rock.pos = g.transform;
		return Prefab (g);
	}

	/// <summary>
	/// A wolf runs in beside the panda; its animation's events Vunerable, Safe and Kill come from
	/// the host.
	/// </summary>
	static GameObject Wolf (string name, bool right, GameObject death) {
		// The wolf starts at y -10, below the ground. Focus gets a default angle of 180 on the
		// right side and 0 on the left.
		GameObject g = Obj (name, null, right ? 1.5f : -1.5f, -10);
		g.Sprite ();
		g.Add<Animator> ();
		g.Add<AudioSource> ();
		Wolf wolf = g.Add<Wolf> ();
		wolf.rightSide = right;
		wolf.pos = g.transform;
		wolf.deathAnimation = death;
		g.Add<Focus> ().defaultAngle = right ? 180 : 0;
		return Prefab (g);
	}
}
