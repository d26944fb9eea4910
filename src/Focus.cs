/*
 * Each frame turns this object about z to face the panda found through the Wolf component, offset
 * by defaultAngle and added to its starting rotation.
 */
using UnityEngine;

public class Focus : MonoBehaviour {

    public Transform panda;
    public float defaultAngle;
    Vector3 angle;

	// Use this for initialization
	void Start () {
        panda = GetComponent<Wolf>().enemies.panda.transform;
        angle = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 dif = panda.position - transform.position;
        // Atan2 gives radians, which are converted to degrees; a target straight above with
        // defaultAngle 0 gives 90.
        float a = Mathf.Atan2(dif.y, dif.x) / Mathf.PI * 180 - defaultAngle;
        Vector3 rot = angle;
        rot.z += a;
        transform.eulerAngles = rot;
	}
}
