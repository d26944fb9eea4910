/*
 * Clears saved stars for level slots 0 to 99, then reloads "Level".
 */
using UnityEngine;

public class ResetAchievement : MonoBehaviour {
	void OnMouseDown() {
		for (int i = 0; i < 100; i ++) {
			PlayerPrefs.SetInt (LevelSelector.STAR_PRE + i, 0);
		}
		Application.LoadLevel ("Level");
	}
}
