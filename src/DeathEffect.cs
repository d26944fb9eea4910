/*
 * Scatters a set of 2D bodies with random direction, force and spin when spawned, plays its audio
 * after a short delay, and removes its own object once every body has dropped to minY or below.
 */
using UnityEngine;
using System.Collections;

public class DeathEffect : MonoBehaviour {

	public Rigidbody2D[] bodies;
    public float fromAngle;
    public float toAngle;
    public float fromTorque;
    public float toTorque;
    public float fromPower;
    public float toPower;
    public float minY;

	// Use this for initialization
	void Start () {
        // Angles are set in degrees and converted to radians here, so 90 becomes about 1.571, the
        // unit Mathf.Cos and Mathf.Sin expect.
        fromAngle = fromAngle / 180 * Mathf.PI;
        toAngle = toAngle / 180 * Mathf.PI;
        for(int i = 0; i < bodies.Length; i++)
        {
            // Angle, power and torque each draw their own Random.value, so they vary independently
            // for each body.
            float radian = Mathf.Lerp(fromAngle, toAngle, Random.value);
            Vector2 rv = new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
            float pow = Mathf.Lerp(fromPower, toPower, Random.value);
            bodies[i].AddForce(rv * pow);                                                                           
            bodies[i].AddTorque(Mathf.Lerp(fromTorque, toTorque, Random.value));
        }
        StartCoroutine("PlayAudio");
	}

    IEnumerator PlayAudio()
    {
        yield return new WaitForSeconds(0.3f);
        GetComponent<AudioSource>().Play();

    }

	// Update is called once per frame
	void Update () {
        // remove ends true while any body is still above minY, so the object is destroyed only
        // when none is.
        bool remove = false;
		for(int i = 0; i < bodies.Length; i++)
        {
            if (bodies[i].transform.position.y > minY)
                remove = true;
        }
        if (!remove)
            Destroy(gameObject);
	}
}
