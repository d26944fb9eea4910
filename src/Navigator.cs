/*
 * Draws an aiming line of dots and turns fireDirection to point along it. Start builds length
 * dots, shrinking from first to last, and hides them. Sync stores the end points, and Update lays
 * out the dots and sets the rotation every frame. Connect reveals the dots one by one over
 * duration, and Hide cancels that and hides them all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Navigator : MonoBehaviour {

	public GameObject dot;
	public int length;
	public float duration;
	public Transform fireDirection;

	List<GameObject> dots = new List<GameObject> ();
	Vector3 from;
	Vector3 to;

	void Start () {
		for (int i = 0; i < length; i++) {
			GameObject g = Instantiate (dot) as GameObject;
			g.transform.parent = transform;
			Vector3 s = g.transform.localScale;
			// Dot i has scale 0.03 + (length - i) * 0.07 / length, so with length 10 dot 0 is 0.10
			// and dot 9 is 0.037.
			s.x = (0.03f + (length - i) * (0.07f / length));
			s.y = (0.03f + (length - i) * (0.07f / length));
			g.transform.localScale = s;
			dots.Add (g);
		}
		Hide ();
	}
	
	public void Sync (Vector3 from, Vector3 to) {
		this.from = from;
		this.to = to;
	}
	
	void Update () {
		Vector3 dif = to - from;
		
		Vector3 rot = fireDirection.eulerAngles;
		rot.z = Mathf.Atan2 (dif.y, dif.x) * Mathf.Rad2Deg - 90;
		fireDirection.eulerAngles = rot;
		
		for (int i = 0; i < length; i++) {
			Vector3 pos = dots[i].transform.position;
			// The dots span twice the from-to distance; with length 10, dot 5 sits exactly on to.
			pos.x = from.x + dif.x * 2 * i / length;
			pos.y = from.y + dif.y * 2 * i / length;
			dots[i].transform.position = pos;
		}
	}

	public void Connect () {
		StartCoroutine ("AnimateConnection");
	}

	IEnumerator AnimateConnection () {
		for (int i = 0; i < length; i++) {
			dots[i].SetActive (true);
			yield return new WaitForSeconds (duration / length);
		}
	}

	public void Hide () {
		StopAllCoroutines ();
		for (int i = 0; i < length; i++) {
			dots[i].SetActive (false);
		}
	}
}
