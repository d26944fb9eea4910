using UnityEngine;

public class FarObject : MonoBehaviour {

	public GameObject cam;
	public float distance;

	private float offset;
	private float startCamY;
	// Use this for initialization
	void Start () {
		offset = transform.position.y - cam.transform.position.y;

		startCamY = cam.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 v = transform.position;
		// A distance of 1 moves with the camera and 0 stays fixed, so values in between give
		// parallax.
		v.y = startCamY + ( cam.transform.position.y - startCamY ) * distance + offset;
		transform.position = v;
	}
}
