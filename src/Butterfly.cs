/*
 * Keeps a butterfly trailing the camera vertically through its Rigidbody2D, and tilts it toward
 * the direction it is moving. On Start it opens the free-to-play page on first launch. Until a
 * rating is saved, it also shows the rate page whenever the stored rating time is older than
 * askDuration, then stamps the time again. Clicking the butterfly opens the main page.
 */
using UnityEngine;
using System;

public class Butterfly : MonoBehaviour {

	/// <summary>
	/// Compared with differences of DateTime ticks, which are 100 ns each, so 3000000000 ticks is
	/// 300 seconds.
	/// </summary>
	private long askDuration = 3000000000;
	public static string KEY_RATING_TIME = "RATING_TIME";
	public static string KEY_FIRST_OPEN_TIME = "FIRST_OPEN_TIME";

	public Transform cam;
	public MainDialog dialog;

	private float deltaY;
	
	private float fromAngle;
	private float toAngle;

	private int state;
	private int lastState;

	private float turnTime = 0.2f;

	private float startTurn = -1;

	private Rigidbody2D body;

	void OnMouseDown(){

		dialog.gameObject.SetActive(true);
		dialog.ShowMain();
	}

	// Use this for initialization
	void Start () {

		AppodealController.GetConfig();

		body = GetComponent<Rigidbody2D>();
		deltaY = transform.position.y - cam.position.y;

		string time = PlayerPrefs.GetString(KEY_FIRST_OPEN_TIME);

		if( time == string.Empty )
		{
			dialog.gameObject.SetActive(true);
			dialog.ShowFreeToPlay();

			PlayerPrefs.SetString(KEY_FIRST_OPEN_TIME, System.DateTime.UtcNow.Ticks.ToString());
		}

		int rate = PlayerPrefs.GetInt(StarRating.KEY_RATING);

		if( rate > 0 )
		{
			return;
		}

		time = PlayerPrefs.GetString(KEY_RATING_TIME);

		if( time == string.Empty )
		{
			PlayerPrefs.SetString(KEY_RATING_TIME, System.DateTime.UtcNow.Ticks.ToString());
		}
		else{
			
			long start = long.Parse(time);

			if( (System.DateTime.UtcNow.Ticks - start) > askDuration )
			{
				Debug.Log("Show Rating");

				PlayerPrefs.SetString(KEY_RATING_TIME, System.DateTime.UtcNow.Ticks.ToString());
				
				dialog.gameObject.SetActive(true);
				dialog.ShowRate();

			}
			else{
				Debug.Log("Waiting to show rating. " + (askDuration - (System.DateTime.UtcNow.Ticks - start)) / 10000000 + "s left");
			}
		}

	}

	// Update is called once per frame
	void Update () {

		float camY = cam.position.y + deltaY;
		float delta = camY - transform.position.y;

		// Within 0.2 units the butterfly holds still instead of jittering. Beyond that, its speed
		// is five times the gap, so a gap of 1 gives a velocity of 5.
		if( Mathf.Abs(delta) < 0.2f )
		{
			delta = 0;
		}

		body.velocity = new Vector2(0, delta * 5);

		if( delta == 0 )
		{
			state = 0;
		}
		else if( delta > 0 )
		{
			state = 1;
		}
		else if( delta < 0 )
		{
			state = -1;
		}

		if( state != lastState)
		{
			startTurn = Time.time;
			fromAngle = transform.eulerAngles.z;
			// eulerAngles reports 0 to 360, so 350 becomes -10 and the turn takes the short way.
			if( fromAngle > 180 ) fromAngle -= 360;
			toAngle = state >= 0 ? 30 * state : -60;
		}
		
		if( startTurn != -1 )
		{
			Vector3 a = transform.eulerAngles;
			float fraction = (Time.time - startTurn)/turnTime;
			a.z = Mathf.SmoothStep(fromAngle, toAngle, fraction);
			// After turnTime the angle snaps to the target, and setting startTurn to -1 stops the
			// interpolation.
			if( fraction > 1 )
			{
				a.z = toAngle;
				startTurn = -1;
			}
			transform.eulerAngles = a;
		}

		lastState = state;
	}
}
