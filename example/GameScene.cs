// What every game scene holds: the menu with Start and Return, the level-complete board with its
// Continue button, and the analytics objects.
using UnityEngine;
using static Make;

/// <summary>
/// Scene builders read these fields back after construction. They hand completedText to their level
/// group, complete to whatever reports the end of a level, and start.guide to the player object.
/// </summary>
public class GameScene {
	public Menu menu;
	public StartButton start;
	public LevelComplete complete;
	public TextMesh completedText;

	/// <summary>
	/// The menu and the board ride on the camera so that they stay on screen.
	/// </summary>
	public GameScene (GameObject cam, CommonGameController game, AudioSource background, string screen, params GameObject[] results) {
		// One spark prefab with a one-second life is shared by the Start, Return and Continue
		// buttons as their burst.
		GameObject spark = Particle ("Spark", 1);
		// The offset is added to the camera's position, so with the camera at z -10 the menu sits
		// at world z -5, in front of the scene.
		GameObject menuObject = Obj ("Menu", cam, 0, 0, 5);
		menu = menuObject.Add<Menu> ();
		start = Button<StartButton> ("Start", menuObject, 0, 0, spark);
		ContinueButton back = Button<ContinueButton> ("Return", menuObject, 0, -1.5f, spark);
		back.nextLevel = "Level";
		back.startButton = start;
		start.game = game;
		start.menu = menu;
		// Button always adds an Animator, so this lookup finds one on the Return button.
		start.returnButton = back.GetComponent<Animator> ();
		start.guide = Text ("Guide", cam, 0, -3, "Tap to play").gameObject;
		// The first two slots hold Start and Return, and the extra objects follow. Scene 1 passes
		// two texts, for example, which gives four slots.
		menu.buttons = new GameObject[results.Length + 2];
		menu.buttons[0] = start.gameObject;
		menu.buttons[1] = back.gameObject;
		for (int i = 0; i < results.Length; i++) {
			// The extra objects are moved under the menu object so that they sit in its hierarchy
			// beside the two buttons.
			results[i].transform.parent = menuObject.transform;
			menu.buttons[i + 2] = results[i];
		}

		// At world z -6 the board is nearer the camera than the menu at -5. Host.Under prefers the
		// lowest z, so where Continue (y -2.5 to -1.5) and Return (y -2 to -1) overlap, a tap goes
		// to Continue once Continue is active.
		GameObject board = Obj ("Level Complete", cam, 0, 0, 4);
		board.Add<Animator> ();
		complete = board.Add<LevelComplete> ();
		complete.audioBackground = background;
		complete.audioComplete = Sound ("Complete Sound", board);
		// Three marks are placed one unit above the board's centre, at x -1, 0 and 1.
		complete.marks = new Transform[3];
		for (int i = 0; i < 3; i++) {
			complete.marks[i] = Obj ("Mark " + (i + 1), board, i - 1, 1).transform;
		}
		GameObject thrown = Obj ("Thrown Star");
		thrown.Sprite ();
		complete.thrower = Prefab (thrown);
		ContinueButton next = Button<ContinueButton> ("Continue", board, 0, -2, spark);
		next.nextLevel = "Level";
		next.startButton = start;
		// Continue starts inactive, so Host.Under and Mouse ignore it until something turns it on.
		// Off returns the same object, which lets the call sit in the assignment.
		complete.continueButton = next.gameObject.Off ();
		completedText = Text ("Level Completed Text", board, 0, 2);
		// This gives every game scene its own analytics object and a screen log named after the
		// scene.
		MapScene.Services (screen);
	}

	/// <summary>
	/// Each button gets a 2 by 1 box so that Host.Under can hit it, plus an Animator and the same
	/// burst settings: count 6, angles 45 to 135 and force 100 to 200.
	/// </summary>
	static T Button<T> (string name, GameObject parent, float x, float y, GameObject spark) where T : ButtonEffect, new () {
		GameObject g = Obj (name, parent, x, y);
		g.Box (2, 1);
		g.Add<Animator> ();
		T b = g.Add<T> ();
		b.effect = spark;
		b.effectNumber = 6;
		b.startAngle = 45;
		b.endAngle = 135;
		b.fromForce = 100;
		b.toForce = 200;
		return b;
	}

	/// <summary>
	/// The returned music source is a child of the camera. Each scene passes it both to GameScene
	/// as the background and to its own controller.
	/// </summary>
	public static AudioSource Camera (GameObject cam) {
		cam.Add<Camera> ();
		cam.Add<Animator> ();
		return Sound ("Background Music", cam);
	}
}
