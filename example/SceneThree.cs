// "Scene 3", levels 6-8: the panda climbs three lanes, swipes to change lane or strike wolves,
// collects coins and must not touch bombs.
using UnityEngine;
using static Make;

public static class SceneThree {
	/// <summary>
	/// Builds templates, levels, panda, score and enemy spawner, then links them; the panda, level
	/// group and game controller all share one Scene3Enemies.
	/// </summary>
	public static void Build () {
		GameObject cam = Obj ("Main Camera", null, 0, 0, -10);
		AudioSource music = GameScene.Camera (cam);
		FollowCam follow = cam.Add<FollowCam> ();

		GameObject wolf = Obj ("Wolf");
		wolf.Sprite ();
		wolf.Add<Animator> ();
		Scene3Wolf w = wolf.Add<Scene3Wolf> ();
		w.attackable = true;
		GameObject coins = Obj ("Coins");
		coins.Add<Scene3Enemy> ().score = 3;
		// Three coins stacked 0.7 apart, at 0, 0.7 and 1.4 above the group's origin, all under the
		// group's single Scene3Enemy.
		for (int i = 0; i < 3; i++) {
			GameObject coin = Obj ("Coin", coins, 0, i * 0.7f).Tag ("coin");
			coin.Box (0.5f, 0.5f, true);
			coin.Add<Scene3Coin> ().anim = coin.Add<Animator> ();
		}
		GameObject bomb = Obj ("Bomb").Tag ("bomb");
		bomb.Box (0.8f, 0.8f, true);
		bomb.Add<Animator> ();
		bomb.Add<Scene3Enemy> ();
		Prefab (wolf);
		Prefab (coins);
		Prefab (bomb);

		GameObject levelsObject = Obj ("Levels");
		Scene3LevelGroup group = levelsObject.Add<Scene3LevelGroup> ();
		group.testLevel = -1;
		group.levels = new Scene3Level[3];
		for (int i = 0; i < 3; i++) {
			group.levels[i] = Obj ("Level " + (i + 1), levelsObject).Add<Scene3Level> ();
			// Levels grow by two: lengths 6, 8 and 10.
			group.levels[i].length = 6 + 2 * i;
			// Only level 1 has no bomb; later levels list the wolf twice.
			group.levels[i].enemyList = i == 0 ? new GameObject[] { wolf, coins } : new GameObject[] { wolf, wolf, coins, bomb };
		}

		GameObject pandaObject = Obj ("Panda", null, 0, -3);
		pandaObject.Body (0);
		pandaObject.Box (0.8f, 0.8f, true);
		pandaObject.Add<Animator> ();
		PandaUp panda = pandaObject.Add<PandaUp> ();
		panda.speed = 3;
		panda.cam = follow;
		panda.audioBackground = music;
		panda.audioExplosion = Sound ("Explosion Sound", pandaObject);
		// Set before FollowCam.Start runs, which reads this target to fix the camera's height
		// offset; a null target there would throw.
		follow.target = pandaObject.transform;

		// Score text rides with the camera, 4 above its centre.
		Scene3Score score = Obj ("Score", cam, 0, 4, 9).Add<Scene3Score> ();
		score.textMesh = score.gameObject.Add<TextMesh> ();
		panda.score = score;

		Scene3GameController game = Obj ("Game").Add<Scene3GameController> ();
		game.audioBackground = music;
		GameScene common = new GameScene (cam, game, music, "Scene 3");
		group.levelCompletedText = common.completedText;
		// The panda uses the guide object that GameScene's start screen created.
		panda.guide = common.start.guide;

		GameObject enemiesObject = Obj ("Enemies");
		Scene3Enemies enemies = enemiesObject.Add<Scene3Enemies> ();
		enemies.cam = cam.transform;
		enemies.distance = 4;
		enemies.panda = panda;
		// Three lanes 1.5 apart, centred on x = 0.
		enemies.spawnX = new float[] { -1.5f, 0, 1.5f };
		enemies.levelComplete = common.complete;
		enemies.followCam = follow;
		enemies.score = score;
		enemies.audioPunch = Sound ("Punch Sound", enemiesObject);
		group.enemies = enemies;
		panda.enemies = enemies;
		game.enemies = enemies;
	}
}
