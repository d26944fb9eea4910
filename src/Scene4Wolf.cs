/*
 * Settles a wolf's meeting with the panda once, guarded by alive. Die plays the wolf death, slows
 * its movement and counts the kill, while Kill plays the attack, freezes the wolf and kills the
 * panda.
 */
using UnityEngine;

public class Scene4Wolf : MonoBehaviour {

	public Animator bodyAnim;
	public Animator moveAnim;
	bool alive = true;

	public void Die (PandaSnow panda) {
		if (alive) {
			panda.audioWolfDie.Play();
			alive = false;
			bodyAnim.SetTrigger ("die");
			moveAnim.speed = 0.5f;
			panda.Kill ();
		}
	}

	public void Kill (PandaSnow panda) {
		if (alive) {
			panda.audioSword.Play();
			alive = false;
			bodyAnim.SetTrigger ("kill");
			moveAnim.speed = 0f;
			panda.Die ();
		}
	}
}
