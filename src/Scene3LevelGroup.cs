/*
 * Selects the current level and passes its spawn count and prefabs to Scene3Enemies, which needs
 * them before it generates enemies.
 */
using UnityEngine;

public class Scene3LevelGroup : MonoBehaviour
{
    public Scene3Enemies enemies;
    public Scene3Level[] levels;
    private int selected;
    public int testLevel;
    int preIndex = 6;
    public TextMesh levelCompletedText;
    public static string levelName;

    void Start()
    {
        if (testLevel != -1) {
            selected = testLevel;
        }
        else {
            // The level number is offset by preIndex and clamped at 0, so LevelSelector.level 8
            // gives selected 2 and "Level 3-3".
            selected = Mathf.Max(0, LevelSelector.level - preIndex);
        }
        levelCompletedText.text = "Level 3-" + (selected + 1) + " completed!";
        levelName = "Level 3-" + (selected + 1);
        GAController.ga.LogScreen (levelName);
        Debug.Log(levelCompletedText.text);
        enemies.length = levels[selected].length;
        enemies.enemyList = levels[selected].enemyList;
    }
}
