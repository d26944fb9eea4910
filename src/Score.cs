/*
 * Tracks score, misses and the largest multi-kill, shows each hit as floating text through
 * ShowEffect, and turns the totals into stars when the level is completed. ResetScore writes to
 * the TextMesh fetched in Start, so it must run after Start. CompleteLevel reports the stars to
 * LevelSelector before opening the LevelComplete panel, which reads star.
 */
using UnityEngine;

public class Score : MonoBehaviour {

    public GameObject effect;
    public GameObject missEffect;
    public LevelComplete levelComplete;
    public TextMesh multipleKillText;
    public TextMesh missText;
    public int missStar;
    public int multipleStar;
    public AudioSource audioPunch;
    public AudioSource audioMiss;

    TextMesh textMesh;
    int score;
    int misses;
    int maxMultipleKill;

    // Use this for initialization
    void Start () {
        textMesh = GetComponent<TextMesh>();
	}

    public void ShowResult()
    {
        // Writes the final counts and logs the score with the level name to analytics.
        multipleKillText.text = "Multiple Kill: " + maxMultipleKill;
        missText.text = "Miss: " + misses;
        GAController.ga.LogEvent("Score", LevelGroup.levelName, score.ToString(), 0);
    }

    public void CompleteLevel()
    {
        // Stars range from 1 to 3: one base star, one for misses at or under missStar, and one for
        // maxMultipleKill reaching multipleStar; 2 misses with missStar 3 and a best of 2 with
        // multipleStar 3 give 2 stars.
        levelComplete.star = 1;
        if (misses <= missStar)
            levelComplete.star++;
        if (maxMultipleKill >= multipleStar)
            levelComplete.star++;
        LevelSelector.LevelComplete(levelComplete.star);
        levelComplete.Complete();
        
    }

    public void ResetScore()
    {
        score = 0;
        misses = 0;
        maxMultipleKill = 0;
        missText.text = string.Empty;
        multipleKillText.text = string.Empty;
        textMesh.text = score.ToString();
    }

    public void Miss()
    {
        audioMiss.Play();
        misses++;
        GameObject o = Instantiate(missEffect);
        Vector3 p = transform.position;
        // The miss effect appears 2 units below this object and is not parented to it.
        p.y -= 2;
        o.transform.position = p;
    }

    public void IncreaseScore(int value)
    {
        // A value of zero plays no sound and shows nothing.
        if (value == 0)
            return;
        audioPunch.Play();
        score += value;
        textMesh.text = score.ToString();
        ShowEffect(score.ToString(), 0, 0, -0.1F);

        // A value of 1 never changes maxMultipleKill.
        if (value > 1)
            maxMultipleKill = Mathf.Max(maxMultipleKill, value);

        switch (value)
        {
            case 2:
                ShowEffect("Double Kill", 0, -2, -0.1F);
                break;
            case 3:
                ShowEffect("Triple Kill", 0, -2, -0.1F);
                break;
            case 4:
                ShowEffect("Ultra Kill", 0, -2, -0.1F);
                break;
            default:
                // Values of 5 or more show, for example, Rampage X5; a value of 1 shows only the
                // score.
                if (value > 4)
                    ShowEffect("Rampage X" + value, 0, -2, -0.1F);
                break;
                
        }
    }

    /// <summary>
    /// Offsets are relative to this object, and the spawned text is parented here so it moves with
    /// it.
    /// </summary>
    void ShowEffect(string text, float x, float y, float z)
    {
        GameObject o = Instantiate(effect);
        Vector3 p = transform.position;
        p.x += x;
        p.y += y;
        p.z += z;
        o.transform.position = p;
        o.transform.parent = transform;
        o.GetComponent<TextMesh>().text = text;
    }
}
