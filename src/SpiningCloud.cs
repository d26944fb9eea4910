/*
 * Sets the Animator's playback speed from speed once at start.
 */
using UnityEngine;

public class SpiningCloud : MonoBehaviour {
	public float speed;

	void Start () {
		GetComponent<Animator> ().speed = speed;
	}
}
