using UnityEngine;

public class FarObjectHorizontal : MonoBehaviour {
	
	public GameObject cam;
	public float distance;
	
	private float different;
	private float pandaX;
	
	// Use this for initialization
	void Start () {
		different = transform.position.x - cam.transform.position.x;
		
		pandaX = cam.transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 v = transform.position;
		// Same parallax as FarObject, applied on the x axis.
		v.x = pandaX + ( cam.transform.position.x - pandaX ) * distance + different;
		transform.position = v;
	}
}
