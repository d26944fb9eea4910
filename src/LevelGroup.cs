/*
 * Activates only the Level chosen by LevelSelector.level, links it into GameController and copies
 * its star thresholds into the score, deactivating every other level.
 */
using UnityEngine;

public class LevelGroup : MonoBehaviour {
	public GameController game;
	public Level[] levels;
	
	public int testLevel = -1;
	
	public TextMesh levelCompletedText;
	
	public static string levelName;
	
	// Use this for initialization
	void Start () {
		// Any value other than -1 overrides the static selection. Labels are one-based, so index 2
		// reads "Level 1-3".
		if (testLevel != -1) LevelSelector.level = testLevel;
		
		levelCompletedText.text = "Level 1-" + (LevelSelector.level + 1) + " completed!";
		levelName = "Level 1-" + (LevelSelector.level + 1);
		Debug.Log (levelCompletedText.text);
		
		for (int i = 0; i < levels.Length; i ++) {
			if (i == LevelSelector.level) {
				levels[i].gameObject.SetActive (true);
				game.level = levels[i];
				
				game.score.missStar = levels[i].missStar;
				game.score.multipleStar = levels[i].multipleStar;
			} else {
				levels[i].gameObject.SetActive (false);
			}
		}
	}
}
