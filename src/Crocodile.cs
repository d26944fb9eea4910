/*
 * Makes a crocodile lunge at a target. Kill stops any parent animation, fires the kill trigger,
 * turns toward the target and records the start and end points. Update then eases the position
 * between them over duration seconds, and a startTime of -1 means no lunge is running.
 */
using UnityEngine;

public class Crocodile : MonoBehaviour {

	public Animator parentAnimator;
	Vector3 startPos;
	Vector3 toPos;
	float startTime = -1;
	float duration = 0.1f;

	public void Kill (GameObject target) {
		if (parentAnimator != null)
			parentAnimator.Stop ();
		GetComponent<Animator> ().SetTrigger ("kill");
		startPos = transform.position;
		toPos = target.transform.position;
		startTime = Time.time;
		Vector3 rot = transform.eulerAngles;
		Vector3 dif = toPos - startPos;
		// Adds 90 degrees to the Atan2 heading. For example, a target straight below (dif.x 0,
		// dif.y negative) gives -90 + 90 = 0.
		rot.z = Mathf.Rad2Deg * Mathf.Atan2 (dif.y, dif.x) + 90;
		transform.eulerAngles = rot;
	}

	void Update () {
		if (startTime != -1)
		{
			float u = (Time.time - startTime) / duration;
			Vector3 move = new Vector3 (Mathf.SmoothStep (startPos.x, toPos.x, u),
			                           Mathf.SmoothStep (startPos.y, toPos.y, u), startPos.z);
			// Snaps to the exact target once past the duration and ends the lunge.
			if (u > 1)
			{
				transform.position = toPos;
				startTime = -1;
			}
			else
				transform.position = move;
		}
	}
}
