/*
 * Boss ship that fires balls faster and faster and takes damage when a reflected ball hits it.
 * StartGame must run first: it gets the Animator that Fire and the death steps use, and it starts
 * the fire loop. At zero health the ship stops firing, clears the ShipContainer's ships, keeps
 * exploding, and after 1.5 seconds awards 1 to 3 stars by shot count.
 */
using UnityEngine;
using System.Collections;

public class Ship : MonoBehaviour {
	public GameObject ball;
	public Vector2 rate;
	public float duration;
	public HealthBar healthBar;
	public Vector2 damageTaken;
	public GameObject explosion;
	public GameObject damageText;

	private float startTime;
	public Transform ballTransform;
	public Animator cam;
	public Scene6GameController game;
	public LevelComplete levelComplete;
	public ShipContainer container;
	public AudioSource audioFire;

	private Animator anim;
	private float width;

	void Start () {
		width = GetComponent<SpriteRenderer> ().bounds.size.x;
	}

	void OnTriggerEnter2D (Collider2D col) {
		// The hp check ignores hits after death.
		if (healthBar.hp > 0 && col.gameObject.tag == "reflect ball") {
			// Gives 1 at the sprite's horizontal center and 0 at its edge; with width 4, a hit 1
			// unit off center gives (2-1)/2 = 0.5.
			float distanceFromCenterRatio = (width / 2 - Mathf.Abs (transform.position.x - col.transform.position.x)) / (width / 2);
			// Runs from damageTaken.x at the edge to damageTaken.y at the center; with 10 and 30
			// and a ratio of 0.5, damage is 20.
			int damage = Mathf.RoundToInt (damageTaken.x + (damageTaken.y - damageTaken.x) * distanceFromCenterRatio);
			healthBar.Damage(damage);
			GameObject obj = Instantiate (damageText) as GameObject;
			obj.transform.position = col.transform.position;
			obj.GetComponent<TextMesh>().text = damage.ToString();
			obj = Instantiate(explosion) as GameObject;
			obj.transform.position = col.transform.position;
			// Removes the ball through its parent, the collider's parent object.
			Destroy (col.transform.parent.gameObject);
			cam.SetTrigger("shake");
			if (healthBar.hp == 0) {
				Debug.Log("Shoot Count: " + game.shootCount.ToString());
				// Stopping by name works because StartGame started ScheduleFire by name.
				StopCoroutine("ScheduleFire");
				container.GameOver();
				anim.SetTrigger("die");
				StartCoroutine("DieAnimation");
				StartCoroutine("DelayedComplete");
			}
		}
	}

	IEnumerator DieAnimation () {
		Bounds bounds = GetComponent<SpriteRenderer> ().bounds;
		// Spawns an explosion every 0.1 s inside the sprite's bounds, parented to the ship, until
		// the ship is destroyed.
		while (true) {
			GameObject obj = Instantiate(explosion) as GameObject;
			Vector3 pos = obj.transform.position;
			pos.x = Random.Range (bounds.min.x, bounds.max.x);
			pos.y = Random.Range (bounds.min.y, bounds.max.y);
			pos.z = -6;
			obj.transform.position = pos;
			obj.transform.parent = transform;
			yield return new WaitForSeconds (0.1f);
		}
	}
	
	IEnumerator DelayedComplete () {
		yield return new WaitForSeconds (1.5f);
		// 90 or fewer shots gives 3 stars, 91 to 120 gives 2, and more gives 1.
		if (game.shootCount <= 90) {
			levelComplete.star = 3;
		} else if (game.shootCount <= 120) {
			levelComplete.star = 2;
		} else {
			levelComplete.star = 1;
		}
		levelComplete.Complete ();
		LevelSelector.LevelComplete (levelComplete.star);
	}

	public void StartGame () {
		healthBar.StartGame ();
		anim = GetComponent<Animator> ();
		StartCoroutine ("ScheduleFire");
	}

	IEnumerator ScheduleFire () {
		startTime = Time.time;
		while (true) {
			Fire ();
			// The rate rises from rate.x to rate.y over duration seconds, then holds; from 1 to 3
			// over 60 s, at 30 s it is 2 per second, so the wait is 0.5 s.
			float r = rate.x + (rate.y - rate.x) * Mathf.Min (1f, (Time.time - startTime) / duration);
			yield return new WaitForSeconds(1 / r);
		}
	}

	void Fire () {
		audioFire.Play ();
		anim.SetTrigger ("fire");
		GameObject obj = Instantiate (ball) as GameObject;
		obj.transform.position = ballTransform.position;
		obj.transform.eulerAngles = ballTransform.eulerAngles;
	}
}
