using UnityEngine;

public class FarObjectHorizontal : MonoBehaviour {
	
	public GameObject cam;
	public float distance;
	
	private float offset;
	private float startCamX;
	
	// Use this for initialization
	void Start () {
		offset = transform.position.x - cam.transform.position.x;
		
		startCamX = cam.transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 v = transform.position;
		// Same parallax as FarObject, applied on the x axis.
		v.x = startCamX + ( cam.transform.position.x - startCamX ) * distance + offset;
		transform.position = v;
	}
}
