using UnityEngine;

public class LogScreen : MonoBehaviour {

	public string screenName;

	// Use this for initialization
	void Start () {
		// Reports this scene's name to analytics once, when the object starts.
		GAController.ga.LogScreen(screenName);
	}
}
