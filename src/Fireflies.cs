/*
 * Spawns number fireflies at random points inside this object's BoxCollider2D, each with a random
 * size and animation speed. Each firefly gets the collider so its wander loop stays in the same
 * area.
 */
using UnityEngine;

public class Fireflies : MonoBehaviour {
	public GameObject firefly;
	public int number;

	void Start () {
		BoxCollider2D collider = GetComponent<BoxCollider2D> ();
		for (int i = 0; i < number; i ++) {
			GameObject obj = Instantiate (firefly) as GameObject;
			obj.transform.parent = transform;
			Vector3 pos = obj.transform.position;
			pos.x = Random.Range (collider.bounds.min.x, collider.bounds.max.x);
			pos.y = Random.Range (collider.bounds.min.y, collider.bounds.max.y);
			pos.z = transform.position.z;
			obj.transform.position = pos;
			// pos is reused for scale; x and y share one random value between 0.3 and 1.0.
			pos = obj.transform.localScale;
			pos.x = 0.3f + Random.value * 0.7f;
			pos.y = pos.x;
			obj.transform.localScale = pos;
			obj.GetComponent<Animator>().speed = Random.Range (0.5f, 3f);
			obj.GetComponent<Firefly>().box = collider;
		}
	}
}
