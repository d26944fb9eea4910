/*
 * Lets the player drag a scene vertically and fling it with the release speed, and pulls it back
 * within minY to maxY when it is not held. Touch input drives it unless test is set, in which case
 * the mouse callbacks do. Start restores the saved lastLevel height and starts a coroutine that
 * samples vertical speed every 0.1 s for the release force.
 */
using UnityEngine;
using System.Collections;

public class FloatingScene : MonoBehaviour {

	public float minY;
	public float maxY;

	public float speedMultiplier;
	public float alignSpeedMultiplier;

	public bool test;

	private Rigidbody2D body;

	private Vector3 start;

	private Vector3 mouseStart;

	private float lastPosTime;

	private float force;

	public bool enable = true;

	private Vector3 lastPos = Vector3.zero;

	// Use this for initialization
	void Start () {

		float lastLevelY = PlayerPrefs.GetFloat("lastLevel");

		// A saved height of 0 or less counts as none. lastPos is moved as well, so the first speed
		// sample is not a jump from the origin.
		if(lastLevelY > 0)
		{
			Vector3 pos = transform.position;
			pos.y = lastLevelY;
			transform.position = pos;
			lastPos = transform.position;
		}

		Application.targetFrameRate = 60;

		body = GetComponent<Rigidbody2D>();

		StartCoroutine("UpdateVelocity");
	}
	
	// Update is called once per frame
	void Update () {
		if(!enable)
		{
			return;
		}

		if( !test )
		{
			if( Input.touchCount > 0)
			{
				Touch t = Input.GetTouch(0);
				
				if( t.phase == TouchPhase.Began )
				{
					body.velocity = Vector2.zero;
					start = transform.position;
					mouseStart = Camera.main.ScreenToViewportPoint(t.position);
				}
				else if( t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary){

					Vector3 mousePos = Camera.main.ScreenToViewportPoint(t.position);

					Vector3 pos = transform.position;
					// Viewport y spans 0 to 1 while the camera shows 2 × orthographicSize world
					// units. A drag across the whole screen therefore moves the scene one screen
					// height, opposite to the finger.
					pos.y = start.y - (mousePos.y - mouseStart.y) * Camera.main.orthographicSize * 2;
					transform.position = pos;
					
				}
				else{
					
					// Ended or Canceled pushes the scene with a force from the last measured
					// speed.
					body.AddForce(new Vector2(0, force * speedMultiplier));
					
				}
				
			}
			else if( !test )
			{
				if(transform.position.y > maxY)
				{
					// Outside the bounds, velocity is proportional to the overshoot: 2 units above
					// maxY with a multiplier of 3 gives -6.
					body.velocity = new Vector2(0, -(transform.position.y - maxY) * alignSpeedMultiplier);
				}
				else if(transform.position.y < minY)
				{
					body.velocity = new Vector2(0, (minY - transform.position.y) * alignSpeedMultiplier);
				}
			}
		}

		if( test && !Input.GetMouseButton(0) )
		{
			if(transform.position.y > maxY)
			{	
				body.velocity = new Vector2(0, -(transform.position.y - maxY) * alignSpeedMultiplier);
			}
			else if(transform.position.y < minY)
			{
				body.velocity = new Vector2(0, (minY - transform.position.y) * alignSpeedMultiplier);
			}
		}
	}

	void OnMouseDown()
	{
		if( test )
		{
			body.velocity = Vector2.zero;
			start = transform.position;
			mouseStart = Camera.main.ScreenToViewportPoint(Input.mousePosition);
		}
	}

	void OnMouseDrag()
	{
		if( test )
		{
			Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			Vector3 d = transform.position;
			
			d.y = start.y - (pos.y - mouseStart.y) * Camera.main.orthographicSize * 2;
			transform.position = d;
		}
	}

	void OnMouseUp()
	{
		if( test )
		{
			body.AddForce(new Vector2(0, force * speedMultiplier));
		}
	}

	private IEnumerator UpdateVelocity()
	{
		while(true)
		{
			// Speed in units per second since the last sample: 0.5 units over 0.1 s gives 5.
			force = (transform.position.y - lastPos.y) / (Time.time - lastPosTime);

			lastPos = transform.position;
			lastPosTime = Time.time;

			yield return new WaitForSeconds(0.1f);
		}
	}
}
