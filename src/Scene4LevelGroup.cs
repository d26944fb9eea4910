using UnityEngine;

public class Scene4LevelGroup : MonoBehaviour {

	public Scene4Enemies enemies;
	public Scene4Level[] levels;
	
	public TextMesh levelCompletedText;

	public static string levelName;

	int baseLevel = 9;

	void Start () {
		// Level 10 maps to index 1 and name "Level 4-2"; anything at or below 9 uses index 0.
		int reload = Mathf.Max (0, LevelSelector.level - baseLevel);
		
		levelCompletedText.text = "Level 4-" + (reload + 1) + " completed!";
		levelName = "Level 4-" + (reload + 1);
		GAController.ga.LogScreen (levelName); /// screen view
		Debug.Log(levelCompletedText.text);
		
		// Index must be within levels; levels past the array length throw here.
		enemies.wolfNum = levels[reload].wolfNum;
		enemies.rateMin = levels[reload].rateMin;
		enemies.rateMax = levels[reload].rateMax;
		enemies.bombRateMin = levels[reload].bombRateMin;
		enemies.bombRateMax = levels[reload].bombRateMax;
	}
}
