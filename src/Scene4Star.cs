/*
 * Star pickup drifting left at 2 units per second. Eat works once: it plays the sound, adds a
 * star, swaps the sprite for particles and destroys the object after five seconds. Falling below y
 * -10 also destroys it.
 */
using UnityEngine;
using System.Collections;

public class Scene4Star : MonoBehaviour {

	public GameObject sprite;
	public GameObject particle1;

	Rigidbody2D body;
	bool alive = true;

	void Start () {
		body = GetComponent<Rigidbody2D> ();
		body.velocity = new Vector2 (-2f, 0);
	}

	public void Eat (PandaSnow panda) {
		if (alive) {
			panda.audioStar.Play();
			panda.AddStar ();
			alive = false;
			sprite.SetActive (false);
			particle1.SetActive (true);
			StartCoroutine ("Destroy");
		}
	}

	IEnumerator Destroy () {
		yield return new WaitForSeconds (5f);
		Destroy (gameObject);
	}

	void Update () {
		if (transform.position.y < -10) {
			Destroy (gameObject);
		}
	}
}
