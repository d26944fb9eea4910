/*
 * Picks the scene 5 level from the selected level number, or from testLevel when it is not -1. It
 * sets the completion text and level name, logs a screen view and hands that level's prefabs and
 * length to the spawner.
 */
using UnityEngine;

public class Scene5LevelGroup : MonoBehaviour {

	public Scene5Level[] levels;
	public Scene5Enemies enemies;

	public TextMesh levelCompletedText;

	public static string levelName;

	public int testLevel = -1;
	int baseLevel = 12;

	void Start () {
		// Scene 5 starts at selector level 12, so level 12 maps to "Level 5-1".
		int index = Mathf.Max(0, LevelSelector.level - baseLevel);
		if (testLevel != -1) {
		   index = testLevel;
		}
		
		levelCompletedText.text = "Level 5-" + (index + 1) + " completed!";
		levelName = "Level 5-" + (index + 1);
		GAController.ga.LogScreen (levelName); /// screen view
		Debug.Log(levelCompletedText.text);
		
		enemies.enemies = levels[index].enemies;
		enemies.length = levels[index].length;
	}
}
