/*
 * A level marker on the map that shows the stars saved for its level and opens the level's scene
 * when tapped. The star prefab is picked by the stored star count, and every SpriteRenderer in it
 * can take a replacement sprite. A marker with an empty scene shows no stars and ignores taps.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stone : MonoBehaviour {
	public GameObject[] starObject;
	public Transform childOf;
	public string scene;
	public int levelIndex;
	public Sprite sprite;
	public float starY = 0.4f;
	Vector3 lastPos = Vector3.zero;
	
	void Start () {
		if (scene == string.Empty) {
			return;
		}

		// Stars are stored under LevelSelector.STAR_PRE plus the index, and 0 means not yet
		// earned.
		int star = PlayerPrefs.GetInt (LevelSelector.STAR_PRE + levelIndex);
		if (star == 0) {
			return;
		}

		// A count of 2 picks starObject[1], so the array needs one entry for each star count.
		GameObject obj = Instantiate (starObject [star - 1]) as GameObject;
		Vector3 pos = transform.position;
		pos.y += starY;
		obj.transform.position = pos;
		if (childOf != null) {
			obj.transform.parent = childOf;
		} else {
			obj.transform.parent = transform;
		}

		ReplaceSprite (obj);
	}
	
	void ReplaceSprite (GameObject obj) {
		if (sprite != null) {
			// A breadth-first walk over obj and all its descendants, so nested renderers get the
			// sprite too.
			Queue<GameObject> q = new Queue<GameObject>();
			q.Enqueue(obj);
			while (q.Count > 0) {
				SpriteRenderer sr = q.Peek().GetComponent<SpriteRenderer>();
				if (sr != null) {
					sr.sprite = sprite;
				}
				for (int i = 0; i < q.Peek().transform.childCount; i ++) {
					q.Enqueue(q.Peek().transform.GetChild(i).gameObject);
				}
				q.Dequeue();
			}
		}
	}
	
	void OnMouseDown () {
		lastPos = Camera.main.ScreenToWorldPoint (Input.mousePosition) - Camera.main.transform.position;
	}
	
	void OnMouseUp () {
		Vector3 currentPos = Camera.main.ScreenToWorldPoint (Input.mousePosition) - Camera.main.transform.position;
		currentPos -= lastPos;
		// Under 0.1 units of movement on screen counts as a tap, so map drags do not open levels;
		// the camera's position is taken off because it follows the finger.
		if (currentPos.magnitude < 0.1f && scene != string.Empty) {
			LevelSelector.level = levelIndex;
			Application.LoadLevel (scene);
			// The marker's y position is stored as lastLevel, after the load call.
			PlayerPrefs.SetFloat("lastLevel", transform.position.y);
		}
	}
}
