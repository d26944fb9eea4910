/*
 * Scatters count waves inside and above this object's box collider, each with a random size and
 * animation speed. Each frame, any wave below the box's bottom is moved to a random spot in the
 * band just above the box. The bounds are reread every frame, so the area follows the collider if
 * it moves.
 */
using UnityEngine;
using System.Collections.Generic;

public class Waves : MonoBehaviour {

	public GameObject wave;
	public int count;
	public GameObject childOf;

	List<GameObject> list = new List<GameObject> ();

	Bounds bounds;
	void Start () {
		bounds = GetComponent<BoxCollider2D> ().bounds;
		for (int i = 0; i < count; i ++) {
			GameObject g = Instantiate (wave) as GameObject;
			Vector3 pos = g.transform.position;
			pos.x = Random.Range (bounds.min.x, bounds.max.x);
			// The first placement covers the box plus one box height above it; a box from y 0 to 5
			// gives 0 to 10.
			pos.y = Random.Range (bounds.min.y, bounds.max.y + bounds.size.y);
			g.transform.position = pos;
			g.transform.parent = childOf.transform;

			float scale = 0.3f + Random.value * 0.7f;
			Vector3 s = g.transform.localScale;
			s.x = scale;
			s.y = scale;
			g.transform.localScale = s;
			
			g.transform.GetChild(0).GetComponent<Animator>().speed = Random.Range(0.3f, 1f);

			list.Add (g);
		}
	}
	
	void Update () {
		bounds = GetComponent<BoxCollider2D> ().bounds;
		for (int i = 0; i < list.Count; i ++) {
			if (list[i].transform.position.y < bounds.min.y) {
				Vector3 pos = list[i].transform.position;
				pos.x = Random.Range (bounds.min.x, bounds.max.x);
				// Recycled waves go only into the band from max.y to max.y + size.y, above the
				// visible box.
				pos.y = Random.Range (bounds.max.y, bounds.max.y + bounds.size.y);
				list[i].transform.position = pos;
				
				float scale = 0.3f + Random.value * 0.7f;
				Vector3 s = list[i].transform.localScale;
				s.x = scale;
				s.y = scale;
				list[i].transform.localScale = s;
			}
		}
	}
}
