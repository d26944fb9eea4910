/*
 * Interactive star bar whose stars are the child sprites in child order. Dragging inside the
 * collider sets value, and LoadRating restores the saved rating.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarRating : MonoBehaviour {

	public int value;

	public Color checkedColor;
	public Color uncheckedColor;
	
	public static string KEY_RATING = "RATING";
	List<SpriteRenderer> stars = new List<SpriteRenderer>();
	
	BoxCollider2D box;
	
	void Update () {
		Bounds b = box.bounds;
		
		if (Input.GetMouseButton (0)) {
			Vector3 p = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			p.z = b.min.z;
			
			if (b.Contains (p)) {
				int i = 0;
				for (i = 0; i < stars.Count; i ++) {
					// A star is checked while its left edge lies left of the pointer, assuming the
					// children run left to right. Example: with the pointer between the third and
					// fourth left edges, value becomes 3 and the remaining stars are unchecked.
					if (p.x > stars[i].bounds.min.x) {
						stars[i].color = checkedColor;
					} else {
						break;
					}
				}
				
				value = i;
				
				for (; i < stars.Count; i ++) {
					stars[i].color = uncheckedColor;
				}
			}
		}
	}
	
	public void LoadRating () {
		value = PlayerPrefs.GetInt (KEY_RATING);
		
		// An unset rating loads as 0, and any value above the star count is clamped.
		value = Mathf.Min (stars.Count, value);
		for (int i = 0; i < value; i ++) {
			stars[i].color = checkedColor;
		}
		
		for (int i = value; i < stars.Count; i ++) {
			stars[i].color = uncheckedColor;
		}
	}
	
	void Start () {
		box = GetComponent<BoxCollider2D>();
		
		for (int i = 0; i < transform.childCount; i ++) {
			stars.Add (transform.GetChild (i).GetComponent<SpriteRenderer>());
		}
		
		LoadRating ();
	}
}
