/*
 * Clears preunlock flags 0 to 99, so group wait timers restart.
 */
using UnityEngine;

public class ResetTimer : MonoBehaviour {
	void OnMouseDown() {
		for (int i = 0; i < 100; i ++) {
			PlayerPrefs.SetInt (LevelSelector.PREUNLOCK_PRE + i, 0);
		}
		Application.LoadLevel ("Level");
	}
}
