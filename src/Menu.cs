/*
 * Show turns on every object in buttons and Hide turns them off; an empty array does nothing.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

    public GameObject[] buttons;

	public void Show () {
	    for(int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(true);
        }
	}

    public void Hide()
    {
        for (int i = 0; i < buttons.Length; ++i)
        {
            buttons[i].SetActive(false);
        }
    }
	
}
