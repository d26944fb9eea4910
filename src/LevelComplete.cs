/*
 * Complete stops the background music, plays the completion sound and sets the Animator's open
 * flag; ShowMarks swaps the first star marks for thrower instances, one every half second, then
 * shows the continue button.
 */
using UnityEngine;
using System.Collections;

public class LevelComplete : MonoBehaviour {

    public GameObject continueButton;
    public Transform[] marks;
    public GameObject thrower;
    public int star;
    public AudioSource audioBackground;
    public AudioSource audioComplete;
	
	public void Complete () {
        audioBackground.Stop();
        audioComplete.Play();
        GetComponent<Animator>().SetBool("open", true);
	}

    IEnumerator ShowMarks()
    {
        // star must not exceed marks.Length, or marks[i] throws; a star of 0 shows the button at
        // once.
        for (int i = 0; i < star; i++)
        {
            GameObject o = Instantiate(thrower);
            // The instance keeps its own z and takes only x and y from the mark.
            Vector3 p = o.transform.position;
            p.x = marks[i].position.x;
            p.y = marks[i].position.y;
            o.transform.position = p;
            o.transform.parent = transform;
            Destroy(marks[i].gameObject);
            yield return new WaitForSeconds(0.5F);
        }
        continueButton.SetActive(true);
    }
}
