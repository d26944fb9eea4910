/*
 * On press, disables the optional start button and sets the Reload preference to 0, then loads the
 * scene named nextLevel after one second.
 */
using UnityEngine;
using System.Collections;

public class ContinueButton : ButtonEffect {

	public string nextLevel;

	public ButtonEffect startButton;

	public override void Active()
	{
		if(startButton != null)
		{
			startButton.enable = false;
			PlayerPrefs.SetInt("Reload", 0);
		}
		StartCoroutine("NextLevel");
	}

	private IEnumerator NextLevel()
	{
		yield return new WaitForSeconds(1);
		Application.LoadLevel(nextLevel);
	}
}
