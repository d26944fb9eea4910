// "Scene 4", levels 9-11: dragging moves the panda on the snow, a roll knocks wolves down, bombs
// and standing into a wolf kill it, stars count.
using UnityEngine;
using static Make;

public static class SceneFour {
	public static void Build () {
		GameObject cam = Obj ("Main Camera", null, 0, 0, -10);
		AudioSource music = GameScene.Camera (cam);

		// The enemies spawner and the wolf template both start at (2, -2).
		GameObject enemiesObject = Obj ("Enemies", null, 2, -2);
		Scene4Enemies enemies = enemiesObject.Add<Scene4Enemies> ();
		GameObject wolf = Obj ("Wolf", null, 2, -2).Tag ("wolf");
		wolf.Box (1, 1, true);
		Scene4Wolf w = wolf.Add<Scene4Wolf> ();
		// The wolf carries two Animators: one on a body child and one on the wolf itself.
		w.bodyAnim = Obj ("Wolf Body", wolf).Add<Animator> ();
		w.moveAnim = wolf.Add<Animator> ();
		enemies.wolf = Prefab (wolf);
		GameObject bomb = Obj ("Bomb", null, 3, 2);
		bomb.Body (1);
		bomb.Add<CircleCollider2D> ();
		bomb.Add<Scene4Bomb> ();
		enemies.bomb = Prefab (bomb);
		GameObject star = Obj ("Star", null, 3, -1).Tag ("star");
		star.Body (0);
		star.Box (0.5f, 0.5f, true);
		Scene4Star s = star.Add<Scene4Star> ();
		// The star shows a child sprite, and its particle child is built inactive.
		s.sprite = Obj ("Star Sprite", star);
		s.sprite.Sprite ();
		s.particle1 = Obj ("Star Particles", star).Off ();
		enemies.star = Prefab (star);
		// The ranges are x spans for bombs (0 to 2.5) and for stars (1 to 2.5).
		enemies.bombXRange = new Vector2 (0, 2.5f);
		enemies.starXRange = new Vector2 (1, 2.5f);

		GameObject levelsObject = Obj ("Levels");
		Scene4LevelGroup group = levelsObject.Add<Scene4LevelGroup> ();
		group.enemies = enemies;
		group.levels = new Scene4Level[3];
		for (int i = 0; i < 3; i++) {
			Scene4Level level = Obj ("Level " + (i + 1), levelsObject).Add<Scene4Level> ();
			// From level 1 to level 3, wolfNum is 3, 6 and 9, rateMax is 0.5, 0.7 and 0.9, and
			// bombRateMax is 0.4, 0.6 and 0.8. Both minimums stay fixed.
			level.wolfNum = 3 + 3 * i;
			level.rateMin = 0.3f;
			level.rateMax = 0.5f + 0.2f * i;
			level.bombRateMin = 0.2f;
			level.bombRateMax = 0.4f + 0.2f * i;
			group.levels[i] = level;
		}

		// The platform is a solid, non-trigger box tagged "platform".
		Obj ("Platform", null, 0, -3).Tag ("platform").Box (6, 1);

		GameObject pandaObject = Obj ("Panda", null, -1.5f, -2).Tag ("panda");
		pandaObject.Body (0);
		// The panda's box is not a trigger. A hit with a wolf or a star therefore sends
		// OnTriggerEnter2D, while a hit with the platform sends OnCollisionEnter2D.
		pandaObject.Box ();
		pandaObject.Add<Animator> ();
		PandaSnow panda = pandaObject.Add<PandaSnow> ();
		panda.enemies = enemies;
		panda.rollOver = Particle ("Roll Over", 0.5f);
		GameObject starText = Obj ("Star Text", null, 0, 2);
		starText.Add<TextMesh> ().text = "+1 star";
		starText.Add<AutoDestroy> ().timer = 1;
		// Each "+1 star" label removes itself after 1.
		panda.starText = Prefab (starText);
		panda.audioBackground = music;
		panda.audioCrackHead = Sound ("Crack Head Sound", pandaObject);
		panda.audioSword = Sound ("Sword Sound", pandaObject);
		panda.audioWolfDie = Sound ("Wolf Die Sound", pandaObject);
		panda.audioStar = Sound ("Star Sound", pandaObject);
		panda.audioSlideSnow = Sound ("Slide Sound", pandaObject);

		Scene4Score score = Obj ("Score", cam, 0, 4, 9).Add<Scene4Score> ();
		score.text = score.gameObject.Add<TextMesh> ();
		panda.score = score;

		GameObject gameObject = Obj ("Game", cam, 0, 0, 8);
		gameObject.Box (6, 10, true);
		Scene4GameController game = gameObject.Add<Scene4GameController> ();
		game.panda = panda;
		game.enemies = enemies;
		game.audioBackground = music;
		// GameScene needs the controller and the music, so it is built last, and its board, text
		// and guide are then handed to the group and the panda.
		GameScene common = new GameScene (cam, game, music, "Scene 4");
		group.levelCompletedText = common.completedText;
		panda.levelComplete = common.complete;
		panda.guide = common.start.guide;
	}
}
