/*
 * Enemy ship that flies straight toward a target at a fixed speed and explodes when a reflected
 * ball touches it, removing the ball as well.
 */
using UnityEngine;

public class TorchShip : MonoBehaviour {
	public float velocity;
	public GameObject explosion;

	public void Goto (Vector3 to) {
		Vector3 change = to - transform.position;
		// z is zeroed after normalizing, so the speed is exact only when ship and target share z.
		change.Normalize ();
		change.z = 0;
		GetComponent<Rigidbody2D> ().velocity = change * velocity;
		Vector3 rotation = transform.eulerAngles;
		// Sets the rotation to the heading plus 90 degrees; flying straight down gives -90 + 90 =
		// 0.
		rotation.z = Mathf.Atan2 (change.y, change.x) * Mathf.Rad2Deg + 90;
		transform.eulerAngles = rotation;
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag == "reflect ball") {
			GameObject obj = Instantiate(explosion) as GameObject;
			obj.transform.position = transform.position;
			Destroy (col.transform.parent.gameObject);
			Destroy(gameObject);
		}
	}
}
