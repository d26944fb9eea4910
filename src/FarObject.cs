using UnityEngine;

public class FarObject : MonoBehaviour {

	public GameObject cam;
	public float distance;

	private float different;
	private float pandaY;
	// Use this for initialization
	void Start () {
		different = transform.position.y - cam.transform.position.y;

		pandaY = cam.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 v = transform.position;
		// A distance of 1 moves with the camera and 0 stays fixed, so values in between give
		// parallax.
		v.y = pandaY + ( cam.transform.position.y - pandaY ) * distance + different;
		transform.position = v;
	}
}
