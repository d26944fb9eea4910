/*
 * Starts scene 5 turning right. Each later tap flips turn between 1 and -1 to steer left or right,
 * and taps before StartGame are ignored.
 */
using UnityEngine;

public class Scene5GameController : CommonGameController {

	public PandaBoat panda;
	public Scene5Enemies enemies;
	public AudioSource audioBackground;

	int turn;
	bool started;
	
	void OnMouseDown () {
		if (!started)
			return;
		turn = - turn;
		if (turn < 0)
			panda.TurnLeft ();
		else
			panda.TurnRight ();
	}
	
	public override void StartGame () {
		audioBackground.Play ();
		enemies.StartGame ();
		turn = 1;
		panda.TurnRight ();
		started = true;
	}
}
