/*
 * Replaces the static analytics tracker with the one set in the Inspector when this component
 * starts.
 */
using UnityEngine;

public class GAController : MonoBehaviour {
	public GoogleAnalyticsV3 gaField;
	public bool loaded = false;

	public static GoogleAnalyticsV3 ga = new GoogleAnalyticsV3();

	void Start () {
		if (!loaded) {
			loaded = true;
			ga = gaField;
		}
	}
}
