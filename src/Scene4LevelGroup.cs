/*
 * Picks the scene 4 level from the selected level number, sets the completion text and level name,
 * logs a screen view and copies that level's wolf count and rates into the spawner.
 */
using UnityEngine;

public class Scene4LevelGroup : MonoBehaviour {

	public Scene4Enemies enemies;
	public Scene4Level[] levels;
	
	public TextMesh levelCompletedText;

	public static string levelName;

	int baseLevel = 9;

	void Start () {
		// Scene 4 starts at selector level 9, so level 11 gives index 2, shown as "Level 4-3";
		// lower values clamp to 0.
		int index = Mathf.Max (0, LevelSelector.level - baseLevel);
		
		levelCompletedText.text = "Level 4-" + (index + 1) + " completed!";
		levelName = "Level 4-" + (index + 1);
		GAController.ga.LogScreen (levelName); /// screen view
		Debug.Log(levelCompletedText.text);
		
		enemies.wolfNum = levels[index].wolfNum;
		enemies.rateMin = levels[index].rateMin;
		enemies.rateMax = levels[index].rateMax;
		enemies.bombRateMin = levels[index].bombRateMin;
		enemies.bombRateMax = levels[index].bombRateMax;
	}
}
