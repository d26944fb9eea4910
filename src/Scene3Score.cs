/*
 * Holds the running score and rewrites its text display on every reset or increase.
 */
using UnityEngine;

public class Scene3Score : MonoBehaviour
{
    public int score;
    public TextMesh textMesh;

    public void Reset()
    {
        score = 0;
        textMesh.text = score.ToString();
    }

    public void Increase(int s)
    {
        score += s;
        textMesh.text = score.ToString();
    }
}
