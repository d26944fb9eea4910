// Stand-in for the Google Analytics plug-in for Unity: prints each hit.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen (string title) {
		Debug.Log ("GA screen: " + title);
	}

	public void LogEvent (string category, string action, string label, long value) {
		Debug.Log ("GA event: " + category + " / " + action + " / " + label + " / " + value);
	}
}
