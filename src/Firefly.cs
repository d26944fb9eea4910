/*
 * Moves a firefly by pushing its Rigidbody2D in a random direction every 1 to 2 seconds, or toward
 * the box center once it has left the box. The bounds are read once in Start, so later moves of
 * the box have no effect.
 */
using UnityEngine;
using System.Collections;

public class Firefly : MonoBehaviour {
	public BoxCollider2D box;
	public float forceMultiplier;
	private Bounds bounds;
	private Rigidbody2D body;

	void Start () {
		bounds = box.bounds;
		body = GetComponent<Rigidbody2D> ();
		StartCoroutine ("Move");
	}

	IEnumerator Move () {
		while (true) {
			Vector3 pos = transform.position;
			// z is set to the bounds minimum so only x and y decide containment.
			pos.z = bounds.min.z;
			if (bounds.Contains(pos)) {
				Vector2 force = new Vector2 (Random.value - 0.5f, Random.value - 0.5f);
				force.Normalize ();
				body.AddForce (force * forceMultiplier);
			} else {
				Vector2 force = new Vector2 (bounds.center.x - pos.x, bounds.center.y - pos.y);
				force.Normalize ();
				body.AddForce (force * forceMultiplier);
			}
			yield return new WaitForSeconds (Random.Range (1f, 2f));
		}
	}
}
