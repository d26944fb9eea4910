/*
 * Spawns leaf effects at random points in this object's BoxCollider2D, spawnRate per second, with
 * a random tilt and size. Smaller leaves get a larger upward velocity and leftward force, so light
 * leaves drift more than heavy ones.
 */
using UnityEngine;
using System.Collections;

public class LeafGenerator : MonoBehaviour {
	public GameObject LeafEffect;
	public float spawnRate;

	private Bounds bounds;

	void Start () {
		StartCoroutine ("Generate");
	}

	IEnumerator Generate () {
		while (true) {
			// Bounds are read on every loop, so a moved or resized collider takes effect.
			bounds = GetComponent<BoxCollider2D>().bounds;
			GameObject ob = Instantiate (LeafEffect) as GameObject;
			Vector3 pos = transform.position;
			pos.x = Random.Range (bounds.min.x, bounds.max.x);
			pos.y = Random.Range (bounds.min.y, bounds.max.y);
			ob.transform.position = pos;
			ob.transform.parent = transform;
			Vector3 rotation = ob.transform.eulerAngles;
			rotation.z = Random.Range (-30, 90);
			ob.transform.eulerAngles = rotation;
			float scale = 0.3f + 0.7f * UnityEngine.Random.value;
			Vector3 s = ob.transform.localScale;
			s.x = scale;
			s.y = scale;
			ob.transform.localScale = s;
			// Scale 0.3 gives antiweight 1 and a speed of 0.7; scale 1.0 gives 0.3 and a speed of
			// 0.21.
			float antiweight = 1 - (scale - 0.3f);
			ob.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, antiweight * 0.7f);
			ob.GetComponent<ConstantForce2D>().force = new Vector2(-antiweight * 0.7f, 0f);
			// A spawnRate of 2 waits 0.5 s between leaves.
			yield return new WaitForSeconds (1 / spawnRate);
		}
	}
}
