/*
 * Handles hits on the scene 6 panda. The first ball hit starts a spin. A second ball hit while
 * spinning, or any torch ship hit, plays the explosion, shakes the camera, fires die triggers and
 * reloads the scene after 1.5 seconds. Stop releases a spin, and gameOver blocks later hits.
 */
using UnityEngine;
using System.Collections;

public class Panda6 : MonoBehaviour {

	public Animator anim;
	public Animator boat;
	public bool spin;
	public Animator cam;
	
	public AudioSource audioExplosion;
	public AudioSource audioSpin;
	public AudioSource audioRelease;

	bool gameOver;


	void OnTriggerEnter2D (Collider2D col) {
		if (gameOver)
			return;

		if (col.gameObject.tag == "ball") {
			// Destroys the parent of the collider's object, not only the object carrying the
			// collider.
			Destroy(col.transform.parent.gameObject);
			if (!spin) {
				audioSpin.Play ();
				spin = true;
				anim.SetBool ("spin", true);
			}
			else {
				audioSpin.Stop ();
				audioExplosion.Play ();
				cam.SetTrigger ("shake");
				anim.SetTrigger ("die");
				boat.SetTrigger ("die");
				gameOver = true;
				StartCoroutine ("Reload");
			}
		}
		else if (col.gameObject.tag == "torch ship") {
			audioSpin.Stop ();
			audioExplosion.Play ();
			cam.SetTrigger ("shake");
			spin = false;
			Destroy (col.gameObject);
			anim.SetTrigger ("die");
			boat.SetTrigger ("die");
			gameOver = true;
			StartCoroutine ("Reload");
		}
	}

	IEnumerator Reload () {
		AppodealController.ShowInterstitial ();
		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel ("Scene 6");
	}

	public void Stop () {
		if (spin) {
			audioSpin.Stop ();
			audioRelease.Play ();
			spin = false;
		}
		anim.SetBool ("spin", false);
	}
}
