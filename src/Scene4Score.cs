/*
 * Adds any amount, negative included, to the score and shows the new total in the text.
 */
using UnityEngine;

public class Scene4Score : MonoBehaviour {

	public int score;
	public TextMesh text;

	public void Increase (int s) {
		score += s;
		text.text = score.ToString ();
	}
}
