/*
 * Enemy whose death destroys it, whose vulnerability is a flag and whose attack is only an
 * animation trigger.
 */
using UnityEngine;

public class Scene3Wolf : Scene3Enemy {

	public override void Die (int delta) {
		alive = false;
		Destroy (gameObject);
	}

	public override void Vunerable () {
		vunerable = true;
	}

	public override void Attack (Vector3 to) {
		GetComponent<Animator> ().SetTrigger ("attack");
	}
}
