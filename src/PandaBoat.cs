/*
 * Steers the scene 5 boat and ends the run on hazards. Start sets the upward speed, starts the
 * wave spawner and adds back any score saved under "Reload". TurnLeft and TurnRight set a diagonal
 * velocity and a target tilt. GoStraight sets finished, so later turns are ignored. Update eases
 * the tilt over duration seconds. Thorns or crocodiles end the run, and coins add score.
 */
using UnityEngine;
using System.Collections;

public class PandaBoat : MonoBehaviour {

	public Vector2 v;
	public GameObject boatwave;
	public GameObject boatwavePos;
	public GameObject boatwaveParent;
	public float waveInterval;
	public Scene3Score score;
	
	public GameObject guide;

	public AudioSource audioBackground;
	public AudioSource audioCrocodileAttack;
	public AudioSource audioDie;
	public GameObject coinAudio;

	Rigidbody2D body;
	Animator anim;
	float fromAngle;
	float toAngle;
	bool finished;
	float startTime = -1;
	float duration = 0.5f;
	bool alive = true;

	void ResetGame () {
		// Saves the score under "Reload" so Start in the reloaded scene adds it back and hides the
		// guide.
		PlayerPrefs.SetInt ("Reload", score.score);
		Application.LoadLevel ("Scene 5");
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (!alive)
			return;
		if (col.gameObject.tag == "thorn") {
			audioDie.Play();
			audioBackground.Stop();
			// Keeps a tenth of the current velocity instead of stopping outright.
			body.velocity *= 0.1f;
			alive = false;
			anim.SetTrigger ("die");
			AppodealController.ShowInterstitial ();
		}
		if (col.gameObject.tag == "crocodile") {
			audioCrocodileAttack.Play();
			audioBackground.Stop();
			body.velocity *= 0.1f;
			alive = false;
			anim.SetTrigger ("die");
			// Sends the crocodile lunging to this boat's position.
			col.GetComponent<Crocodile>().Kill (gameObject);
			AppodealController.ShowInterstitial ();
		}
		if (col.gameObject.tag == "coin") {
			Instantiate(coinAudio);
			col.GetComponent<Scene3Coin>().Collect ();
			score.Increase (1);
		}
	}

	void Start () {
		body = GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animator> ();
		body.velocity = new Vector2 (0, v.y);
		StartCoroutine ("GenerateWave");

		// reload
		int reload = PlayerPrefs.GetInt ("Reload");
		if (reload > 0) {
			score.Increase(reload);
			GAController.ga.LogEvent("Score", Scene5LevelGroup.levelName, reload.ToString (), 0L); /// event
			guide.SetActive (false);
		}
	}

	void Update () {
		if (startTime != -1) {
			Vector3 rot = transform.eulerAngles;
			float u = (Time.time - startTime) / duration;
			rot.z = Mathf.SmoothStep (fromAngle, toAngle, u);
			if (u > 1) {
				rot.z = toAngle;
				startTime = -1;
			}
			transform.eulerAngles = rot;
		}
	}
	
	public void GoStraight () {
		if (!alive)
			return;
		finished = true;
		anim.SetTrigger ("go");
		body.velocity = new Vector2 (0f, v.y);
		fromAngle = transform.eulerAngles.z;
		// Euler z reads back in 0..360. Folding values over 180 to negative makes SmoothStep take
		// the short way: 330 becomes -30 and eases up to 0.
		if (fromAngle > 180)
			fromAngle -= 360;
		toAngle = 0;
		startTime = Time.time;
	}
	
	public void TurnLeft () {
		if (!alive || finished)
			return;
		anim.SetTrigger ("go left");
		body.velocity = new Vector2 (-v.x, v.y);
		fromAngle = transform.eulerAngles.z;
		if (fromAngle > 180)
			fromAngle -= 360;
		// The tilt follows the velocity direction. With v = (1, 1), Atan2 gives 45 degrees, so a
		// left turn leans +45 and a right turn -45.
		toAngle = Mathf.Atan2 (v.x, v.y) / Mathf.PI * 180f;
		startTime = Time.time;
	}
	
	public void TurnRight () {
		if (!alive || finished)
			return;
		anim.SetTrigger ("go right");
		body.velocity = new Vector2 (v.x, v.y);
		fromAngle = transform.eulerAngles.z;
		if (fromAngle > 180)
			fromAngle -= 360;
		toAngle = -Mathf.Atan2 (v.x, v.y) / Mathf.PI * 180f;
		startTime = Time.time;
	}

	IEnumerator GenerateWave () {
		while (true) {
			GameObject g = Instantiate (boatwave) as GameObject;
			Vector3 pos = boatwavePos.transform.position;
			pos.z += 1;
			g.transform.position = pos;
			g.transform.parent = boatwaveParent.transform;
			// After death, waves still spawn but ten times less often.
			yield return new WaitForSeconds (alive ? waveInterval : waveInterval * 10);
		}
	}
}
