// "Scene 5", levels 12-14: the boat zigzags up the river at each tap, collecting coins past thorns
// and crocodiles.
using UnityEngine;
using static Make;

public static class SceneFive {
	public static void Build () {
		// Group gives each obstacle a Scene5CoinGroup with a distance and a coin count. This coin
		// row holds three trigger coins tagged "coin" at x -1, 0 and 1, and its count is 3.
		GameObject coinRow = Group ("Coin Row", 1, 3);
		for (int i = 0; i < 3; i++) {
			GameObject coin = Obj ("Coin", coinRow, i - 1, 0).Tag ("coin");
			coin.Box (0.5f, 0.5f, true);
			coin.Add<Scene3Coin> ();
		}
		// Thorns are one 2 by 0.5 trigger with distance 1 and no coins.
		GameObject thorns = Group ("Thorns", 1, 0).Tag ("thorn");
		thorns.Box (2, 0.5f, true);
		GameObject pool = Group ("Crocodile Pool", 2, 0);
		GameObject crocodile = Obj ("Crocodile", pool, 1, 0).Tag ("crocodile");
		crocodile.Box (1, 0.5f, true);
		crocodile.Add<Animator> ();
		// The crocodile's parentAnimator is the Animator on the pool it sits in.
		crocodile.Add<Crocodile> ().parentAnimator = pool.Add<Animator> ();
		// These are made templates only after their children are added.
		Prefab (coinRow);
		Prefab (thorns);
		Prefab (pool);

		GameObject levelsObject = Obj ("Levels");
		Scene5LevelGroup group = levelsObject.Add<Scene5LevelGroup> ();
		group.testLevel = -1;
		group.levels = new Scene5Level[3];
		for (int i = 0; i < 3; i++) {
			group.levels[i] = Obj ("Level " + (i + 1), levelsObject).Add<Scene5Level> ();
			// Level lengths are 5, 8 and 11. The first level draws from two coin rows and thorns,
			// and the others from one each of row, thorns and pool.
			group.levels[i].length = 5 + 3 * i;
			group.levels[i].enemies = i == 0 ? new GameObject[] { coinRow, coinRow, thorns } : new GameObject[] { coinRow, thorns, pool };
		}

		GameObject boatObject = Obj ("Boat", null, 0, -3);
		boatObject.Body (0);
		boatObject.Box (0.8f, 1.2f, true);
		boatObject.Add<Animator> ();
		// Because the offset is relative to the boat at y -3, the camera starts at world (0, 0,
		// -10).
		GameObject cam = Obj ("Main Camera", boatObject, 0, 3, -10);
		AudioSource music = GameScene.Camera (cam);
		FarObjectHorizontal clouds = Obj ("Far Clouds", null, 0, 6, 6).Add<FarObjectHorizontal> ();
		clouds.cam = cam;
		clouds.distance = 0.3f;

		PandaBoat boat = boatObject.Add<PandaBoat> ();
		boat.v = new Vector2 (1.5f, 3);
		GameObject wave = Particle ("Boat Wave", 2);
		// Particle gives a gravity scale of 1, and this override stops the wave from falling.
		wave.GetComponent<Rigidbody2D> ().gravityScale = 0;
		boat.boatwave = wave;
		boat.boatwavePos = Obj ("Boat Wave Spawn", boatObject, 0, -0.6f);
		boat.boatwaveParent = Obj ("Boat Waves");
		boat.waveInterval = 0.3f;
		boat.audioBackground = music;
		boat.audioCrocodileAttack = Sound ("Crocodile Attack Sound", boatObject);
		boat.audioDie = Sound ("Die Sound", boatObject);
		GameObject coinSound = Obj ("Coin Sound");
		// The sound is played and timed on the template before it becomes a prefab.
		coinSound.Add<AudioSource> ().Play ();
		coinSound.Add<AutoDestroy> ().timer = 0.5f;
		boat.coinAudio = Prefab (coinSound);

		// At (0, 4, 9) from the camera, the score sits at world (0, 4, -1).
		Scene3Score score = Obj ("Score", cam, 0, 4, 9).Add<Scene3Score> ();
		score.textMesh = score.gameObject.Add<TextMesh> ();
		boat.score = score;

		GameObject enemiesObject = Obj ("Enemies");
		Scene5Enemies enemies = enemiesObject.Add<Scene5Enemies> ();
		enemies.cam = cam.transform;
		enemies.distance = 3;
		enemies.panda = boat;
		enemies.score = score;
		group.enemies = enemies;

		GameObject waterWave = Obj ("Wave");
		Obj ("Wave Crest", waterWave).Add<Animator> ();
		GameObject wavesObject = Obj ("Waves", cam, 0, 0, 12);
		wavesObject.Box (6, 10, true);
		Waves waves = wavesObject.Add<Waves> ();
		waves.wave = Prefab (waterWave);
		waves.count = 6;
		waves.childOf = Obj ("Water");

		// The 6 by 10 trigger box at world z -2 takes taps anywhere on screen. The menu at -5 is
		// nearer, so Start gets the tap while it is active.
		GameObject gameObject = Obj ("Game", cam, 0, 0, 8);
		gameObject.Box (6, 10, true);
		Scene5GameController game = gameObject.Add<Scene5GameController> ();
		game.panda = boat;
		game.enemies = enemies;
		game.audioBackground = music;
		// GameScene needs the controller and the music, so it comes last. Its results are then
		// wired into the level group, the enemies and the boat.
		GameScene common = new GameScene (cam, game, music, "Scene 5");
		group.levelCompletedText = common.completedText;
		enemies.levelComplete = common.complete;
		boat.guide = common.start.guide;
	}

	static GameObject Group (string name, float distance, int coins) {
		GameObject g = Obj (name);
		Scene5CoinGroup group = g.Add<Scene5CoinGroup> ();
		group.distance = distance;
		group.totalCoin = coins;
		return g;
	}
}
