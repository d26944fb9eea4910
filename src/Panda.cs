/*
 * Controls the player character through a Rigidbody2D held on the parent object. Update holds the
 * body near its starting x and checks for a fall below the camera. FixedUpdate pushes the camera
 * upward as the character climbs, and ApproachTarget places the body on a target with an upward
 * jump. LevelComplete sets endDesign, which freezes the body and stops the death check.
 */
using UnityEngine;
using System.Collections;

public class Panda : MonoBehaviour {
	public GameController game;
	
	public GameObject tracker;
	
	public Rigidbody2D cam;
	
	public GameObject jumpEffect;
	
	Rigidbody2D body;
	Animator anim;
	
	float startX;
	
	public bool endDesign = false;
	
	public Effect effect;
	
	public AudioSource audioLanding;
	
	public AudioSource audioGrunt;
	
	public void LevelComplete () {
		endDesign = true;
		anim.SetTrigger ("complete");
		
		Debug.Log (transform.position.y);
	}
	
	public IEnumerator ResetPosition () {
		// The delays let the finish play out before the body and then the camera move back to the
		// origin.
		yield return new WaitForSeconds (1f);
		
		Vector3 p = body.transform.position;
		p.x = 0;
		p.y = 0;
		body.transform.position = p;
		
		yield return new WaitForSeconds (0.1f);
		
		p = cam.transform.position;
		p.y = 0;
		
		cam.transform.position = p;
	}
	
	public void ApproachTarget (Vector3 pos) {
		//Info
		GameObject t = (GameObject)Instantiate (jumpEffect);
		t.transform.position = transform.position;
		
		Vector3 top = pos - transform.position;
		
		Vector3 rot = t.transform.eulerAngles;
		// Turns the effect from the current position toward the target, converting atan2 radians
		// to degrees.
		rot.z = Mathf.Atan2 (top.y, top.x) / Mathf.PI * 180 ;
		t.transform.eulerAngles = rot;
		
		// Teleports the body to the target, keeping its z, and gives it a fresh upward velocity of
		// 7.
		Vector3 p = body.transform.position;
		p.x = pos.x;
		p.y = pos.y;
		body.transform.position = p;
		
		body.velocity = new Vector2 (0, 7);
	}
	
	void Update () {
		if (!endDesign) {
			Vector2 v = body.velocity;
			// Horizontal velocity is proportional to the drift from startX: a body 0.5 units to
			// the right gets -3.5, which pulls it back.
			v.x = 7 * (startX - body.transform.position.x);
			body.velocity = v;
		} else {
			body.velocity = Vector2.zero;
		}
		
		if (!endDesign) {
			// Falling more than 4 units below the camera counts as death.
			if (body.transform.position.y < cam.transform.position.y - 4) {
				//dead
				game.Die ();
			}
		}
	}
	
	void FixedUpdate () {
		// The character counts as standing only when its vertical velocity is exactly zero.
		anim.SetBool ("stand", body.velocity.y == 0);
		
		if (body.transform.position.y > 2) {
			// Above height 2, the camera keeps getting pushed up while it sits less than 2 units
			// above the body.
			if (cam.transform.position.y < body.transform.position.y + 2) {
				cam.AddForce (new Vector2 (0, 6000 * Time.fixedDeltaTime));
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		// The physics body lives on the parent object, so all movement goes through it rather than
		// through this transform.
		body = transform.parent.gameObject.GetComponent<Rigidbody2D>();
		startX = body.transform.position.x;	
		
		anim = GetComponent<Animator>();
	}
	
	IEnumerator DrawEffect() {
		while (true) {
			yield return new WaitForSeconds (0.1f);
			
			GameObject c = (GameObject)Instantiate (tracker);
			
			Vector3 pos = transform.position;
			// Spawns a tracker copy at z 2 every 0.1 seconds until the coroutine is stopped.
			pos.z = 2;
			
			c.transform.position = pos;
		}
	}
	
	void StandSmoke() {
		Vector3 pos = body.transform.position;
		
		// Smoke appears 0.6 units below the body. LeftPower and RightPower place power effects 1.4
		// units to either side with mirrored angles.
		effect.GenerateSmoke (pos.x, pos.y - 0.6f, 180);
		audioLanding.Play ();
	}
	
	void LeftPower() {
		audioGrunt.Play ();
		
		Vector3 pos = body.transform.position;
		effect.GeneratePower (pos.x - 1.4f, pos.y + 0.9f, 50);
	}
	
	void RightPower() {
		audioGrunt.Play ();
		
		Vector3 pos = body.transform.position;
		effect.GeneratePower (pos.x + 1.4f, pos.y + 0.9f, -50);
	}
}
