/*
 * Positions the level-group scroller and picks its status panel. An unlock purchase jumps straight
 * to the last group. Otherwise the count of consecutively starred levels decides the current
 * group, and the first visit to each later group stores a start tick for its wait in PlayerPrefs.
 * While a wait runs, a coroutine refreshes the countdown every second and reveals the group when
 * the wait ends. UpdateIAP is the entry point, both from Start and after purchases change.
 */
using UnityEngine;
using System.Collections;
using System;
using Parse;

/*
 * Group of levels
 * - wait for some certain time to unlock the next group
 */
public class Locked : MonoBehaviour {
	public int[] sequence;
	public float[] y;
	public FloatingScene touch;
	public GameObject finishAll;
	public GameObject unlockIn;
	public TextMesh timer;
	public GameObject moreLevels;
	
	public int testI;
	
	long last = 0;
	int s = 0;

	/// <summary>
	/// Measured in DateTime ticks of 100 ns, so the default equals 3 hours. Update replaces it once
	/// the remote config arrives.
	/// </summary>
	public static long waitDuration = 108000000000L;
	public static bool gotConfig = false;

	void Update () {
		if (gotConfig == false && AppodealController.config != null) {
			gotConfig = true;
			
			ParseConfig config = AppodealController.config;
			waitDuration = config.Get<int>("WaitDuration");
			Debug.Log("PARSE ============= Updated Waiting Time during levels to " + waitDuration + "h");
			
			// The config value is in hours, and multiplying by ticks per hour converts it for the
			// countdown calculations that follow.
			waitDuration *= (long)36000000000L;
		}
	}
	
	bool CheckIAP() {
		int unlockall = PlayerPrefs.GetInt(IAPCollections.unlockalllevelsId);
		int unlockallremoveads = PlayerPrefs.GetInt (IAPCollections.unlockalllevelsremoveadsId);
		
		if (unlockall > 0 || unlockallremoveads > 0) {
			Vector3 pos = transform.position;
			pos.y = y[y.Length - 1];
			transform.position = pos;
			touch.maxY = pos.y - y[0];
			
			finishAll.SetActive (false);
			unlockIn.SetActive (false);
			moreLevels.SetActive (true);
			return true;
		}
		return false;
	}
	
	void NormalSettings() {
		
		int count = 0;
		
		if (testI == -1) {
			// Counts levels from 0 upward and stops at the first one with no stars saved.
			while (PlayerPrefs.GetInt (LevelSelector.STAR_PRE + count) > 0) {
				count ++;
			}
		} else {
			count = testI;
		}
		
		s = 0;
		// Turns the count into a one-based group number s. Example: with sequence {5, 5} and a
		// count of 7, the loop gives 2 with s=1, then -3 with s=2. A count of exactly 5 also
		// reaches group 2.
		while (count >= 0) {
			count -= sequence[s];
			s ++;
		}
		
		
		
		// Group 1 never waits. For later groups, the first visit sets the flag and saves the
		// current tick, so the wait is measured from when the group was first reached.
		int p = PlayerPrefs.GetInt (LevelSelector.PREUNLOCK_PRE + s);
		//Setting
		if (s > 1) {
			if (p == 0) {
				PlayerPrefs.SetInt (LevelSelector.PREUNLOCK_PRE + s, 1);
				//save current date time
				PlayerPrefs.SetString (LevelSelector.UNLOCK_TIMER_PRE + s, DateTime.UtcNow.Ticks.ToString());
			}
			//load last date time
			last = long.Parse (PlayerPrefs.GetString (LevelSelector.UNLOCK_TIMER_PRE + s));
				
			// Remaining wait in ticks. A negative value means the wait is over. Example: 1.5 hours
			// left is 54000000000 ticks and displays as "1h 30m 0s".
			long duration = (waitDuration) - DateTime.UtcNow.Ticks + last;
			
			if (duration < 0) {
					
					if (s >= y.Length)  {
					moreLevels.SetActive (true);
					finishAll.SetActive (false);
					unlockIn.SetActive (false);
				} else {
					finishAll.SetActive (true);
					unlockIn.SetActive (false);
					moreLevels.SetActive (false);
				} 
				
			} else {
				finishAll.SetActive (false);
				unlockIn.SetActive (true);
				
				// Hours are counted from the whole remaining ticks, so waits past a day show in full.
				DateTime d = new DateTime (duration);
				timer.text = (duration / 36000000000L) + "h " + d.Minute + "m " + d.Second + "s";
				StartCoroutine ("UpdateTimer");
				
				// While the wait runs, s steps back to the previous group so the scroll stops
				// short of the locked one. UpdateTimer adds the step back when the wait expires.
				s --;
			}
		} else {
			finishAll.SetActive (true);
			unlockIn.SetActive (false);
			moreLevels.SetActive (false);
		}
		
		//post update position
		Vector3 p2 = transform.position;
		// y holds one scroll height per group, and maxY limits FloatingScene's travel to the
		// distance from the first height.
		p2.y = y[Mathf.Max (0, s - 1)];
		transform.position = p2;
		touch.maxY = p2.y - y[0];
	}
	
	//Check when purchase / restore
	public void UpdateIAP() {
		// Stops any countdown left from an earlier run so that only one coroutine updates the
		// timer.
		StopCoroutine ("UpdateTimer");
		
		if (CheckIAP()) return;
		
		NormalSettings();
	}
	
	void Start () {
		AppodealController.Init();
		UpdateIAP();
	}
	
	IEnumerator UpdateTimer() {
		while (true) {
			long duration = (waitDuration) - DateTime.UtcNow.Ticks + last;
			
			if (duration < 0) {
				s ++;
				
				if (s >= y.Length)  {
					moreLevels.SetActive (true);
					finishAll.SetActive (false);
					unlockIn.SetActive (false);
				} else {
					finishAll.SetActive (true);
					unlockIn.SetActive (false);
					moreLevels.SetActive (false);
				}
				
				//post update position
				Vector3 pos = transform.position;
				pos.y = y[Mathf.Max (0, s - 1)];
				transform.position = pos;
				touch.maxY = pos.y - y[0];
				
				break;
			}
			
			DateTime d = new DateTime (duration);
			timer.text = (duration / 36000000000L) + "h " + d.Minute + "m " + d.Second + "s";
			
			//Wait
			yield return new WaitForSeconds (1f);
		}
		
	}
}
