/*
 * Flies left from its spawn point. A platform hit removes gravity and its circle collider and sets
 * a slow left-upward drift. A panda hit plays the crack sound and kills the panda. Falling below x
 * -10 destroys it.
 */
using UnityEngine;

public class Scene4Bomb : MonoBehaviour {

	Rigidbody2D body;

	void Start () {
		body = GetComponent<Rigidbody2D> ();
		body.velocity = new Vector2 (-4f, 0f);
	}
	void OnCollisionEnter2D (Collision2D col) {
		if (col.gameObject.tag == "platform") {
			body.gravityScale = 0f;
			Destroy (GetComponent<CircleCollider2D>());
			body.velocity = new Vector2 (-1.5f, 0.5f);
		}
		if (col.gameObject.tag == "panda") {
			col.gameObject.GetComponent<PandaSnow>().audioCrackHead.Play();
			col.gameObject.GetComponent<PandaSnow>().Die();
		}
	}
	void Update () {
		if (transform.position.x < -10) {
			Destroy (gameObject);
		}
	}
}
