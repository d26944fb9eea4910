using UnityEngine;

/// <summary>
/// Scene 3 camera: while enable is set it keeps its starting height above the target.
/// </summary>
public class FollowCam : MonoBehaviour {

	public Transform target;
	public bool enable = true;

	private float deltaY;

	void Start () {
		deltaY = transform.position.y - target.position.y;
	}

	void Update () {
		if (enable) {
			Vector3 pos = transform.position;
			pos.y = target.position.y + deltaY;
			transform.position = pos;
		}
	}

	public void Shake () {
		GetComponent<Animator> ().SetTrigger ("shake");
	}
}
