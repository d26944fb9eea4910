/*
 * Runs scene 6 aiming and shooting. Pressing shows the dot line from panda to pointer, and
 * dragging keeps it in sync. Releasing fires a ball along fireDirection only while the panda
 * spins, counting the shot, then hides the line and stops the spin. StartGame plays music, resets
 * the count and starts the ship and its container.
 */
using UnityEngine;

public class Scene6GameController : CommonGameController {
	
	public Panda6 panda;
	public Navigator navigator;
	public GameObject ball;
	public Transform fireDirection;
	public Ship ship;
	public ShipContainer shipContainer;
	public int shootCount;
	public AudioSource audioBackground;

	public override void StartGame () {
		audioBackground.Play ();
		
		shootCount = 0;
		ship.StartGame ();
		shipContainer.StartGame ();
	}
	
	void OnMouseDown () {
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		navigator.Sync (panda.transform.position, pos);
		navigator.Connect ();
	}
	
	void OnMouseDrag () {
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		navigator.Sync (panda.transform.position, pos);
	}
	
	void OnMouseUp () {
		if (panda.spin) {
			shootCount ++;
			GameObject g = Instantiate (ball) as GameObject;
			g.transform.position = fireDirection.position;
			g.transform.rotation = fireDirection.rotation;
		}
		navigator.Hide ();
		panda.Stop ();
	}
}
