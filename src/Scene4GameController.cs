/*
 * Starts scene 4 by playing music, starting the spawners and zeroing the score. While the player
 * drags, it moves the panda's target x to the pointer's world x.
 */
using UnityEngine;

public class Scene4GameController : CommonGameController {
	
	public PandaSnow panda;
	public Scene4Enemies enemies;
	public AudioSource audioBackground;
	
	public override void StartGame () {
		audioBackground.Play ();
		enemies.StartGame ();
		panda.score.Increase (-panda.score.score);
	}
	
	void OnMouseDrag () {
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		panda.MoveTo (pos.x);
	}
}
