/*
 * Controls the scene 4 panda, which chases a horizontal target x set by MoveTo. Update sets
 * velocity from the gap to that target. A target more than 0.05 to the right starts Roll, which
 * flags rolling after 0.1 seconds, and closing the gap spawns a roll-over effect. Touching a wolf
 * while rolling kills the wolf; otherwise the wolf kills the panda. Kill completes the level with
 * the gathered stars once no wolves remain. Die stops spawning and reloads the scene.
 */
using UnityEngine;
using System.Collections;

public class PandaSnow : MonoBehaviour {

	public GameObject rollOver;
	public Scene4Enemies enemies;
	public Scene4Score score;
	public LevelComplete levelComplete;
	public GameObject starText;

	public GameObject guide;

	public AudioSource audioBackground;
	public AudioSource audioCrackHead;
	public AudioSource audioSword;
	public AudioSource audioWolfDie;
	public AudioSource audioStar;
	public AudioSource audioSlideSnow;

	Rigidbody2D body;
	float x;
	bool startRolling;
	bool rolling;
	bool alive = true;
	Animator anim;
	int star;
	
	public void Kill () {
		enemies.wolfCount--;
		score.Increase (1);
		if (enemies.wolfCount == 0) {
			levelComplete.star = star;
			levelComplete.Complete ();
			LevelSelector.LevelComplete (star);
			enemies.StopAllCoroutines ();
		}
	}

	public void Die () {
		audioBackground.Stop ();
		alive = false;
		enemies.StopAllCoroutines ();
		anim.SetTrigger ("die");
		StartCoroutine ("Restart");
		AppodealController.ShowInterstitial ();
	}

	IEnumerator Restart () {
		// The score is saved before the delay so the reloaded scene's Start can add it back.
		PlayerPrefs.SetInt ("Reload", score.score);
		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel ("Scene 4");
	}

	void Start () {
		body = GetComponent<Rigidbody2D> ();
		x = transform.position.x;
		anim = GetComponent<Animator> ();
		star = 0;

		// reload
		int reload = PlayerPrefs.GetInt ("Reload");
		if (reload > 0) {
			score.Increase(reload);
			GAController.ga.LogEvent("Score", Scene4LevelGroup.levelName, reload.ToString (), 0L); /// event
			guide.SetActive (false);
		}
	}
	
	void Update () {
		if (!alive)
			return;
		// The gap is clamped to ±0.6, and leftward pulls get 3x against 1.5x for rightward ones.
		// For example, dist 0.6 gives (3, -0.24) * 1.5 = (4.5, -0.36).
		float dist = Mathf.Clamp (x - transform.position.x, -0.6f, 0.6f);
		body.velocity = new Vector2 (dist * 5, -dist * 0.4f) *
			(dist < 0 ? 3 : 1.5f);
		if (!startRolling && dist > 0.05f) {
			StartCoroutine ("Roll");
			startRolling = true;
		}
		if (rolling && dist <= 0.05f) {
			GameObject g = Instantiate (rollOver) as GameObject;
			g.transform.position = transform.position;
			anim.SetTrigger ("rollover");
			rolling = false;
			audioSlideSnow.Stop();
		}
		// Stopping Roll here cancels a roll whose 0.1 second delay has not passed, so short nudges
		// never set rolling.
		if (startRolling && dist <= 0.05f) {
			startRolling = false;
			StopCoroutine ("Roll");
		}
	}

	IEnumerator Roll () {
		yield return new WaitForSeconds (0.1f);
		rolling = true;
		anim.SetTrigger ("roll");
		audioSlideSnow.Play ();
	}

	public void MoveTo (float x) {
		this.x = x;
	}

	public void AddStar () {
		star++;
		GameObject g = Instantiate (starText) as GameObject;
		Vector3 pos = transform.position;
		pos.y += 1;
		g.transform.position = pos;
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (alive && col.gameObject.tag == "wolf") {
			if (rolling) 
				col.GetComponent<Scene4Wolf>().Die(this);
			else
				col.GetComponent<Scene4Wolf>().Kill(this);
		}
		if (alive && col.gameObject.tag == "star") {
			col.GetComponent<Scene4Star>().Eat(this);
		}
	}
}
