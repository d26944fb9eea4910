/*
 * Spawns torch ships at random x along the bottom edge of this object's BoxCollider2D, each aimed
 * at the panda's position at that moment. The spawn rate rises from rate.x to rate.y per second
 * over duration seconds. Each ship is kept in a list so GameOver can stop spawning and blow up any
 * still alive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShipContainer : MonoBehaviour {
	public GameObject torchShip;
	public Transform panda;
	public GameObject explosion;
	public Vector2 rate;
	public float duration;
	
	private Bounds bounds;
	private float startTime;
	private List<GameObject> list = new List<GameObject> ();

	public void StartGame () {
		// Bounds are read once here, before spawning starts.
		bounds = GetComponent<BoxCollider2D> ().bounds;
		StartCoroutine ("Generate");
	}

	public void GameOver () {
		StopCoroutine ("Generate");
		for (int i = 0; i < list.Count; i ++) {
			// Ships already destroyed elsewhere compare equal to null in Unity, so they are
			// skipped.
			if (list[i] != null) {
				GameObject obj = Instantiate(explosion) as GameObject;
				obj.transform.position = list[i].transform.position;
				Destroy(list[i]);
			}
		}
		list.Clear ();
	}

	IEnumerator Generate () {
		startTime = Time.time;
		while (true) {
			GameObject obj = Instantiate (torchShip) as GameObject;
			Vector3 pos = obj.transform.position;
			pos.x = Random.Range(bounds.min.x, bounds.max.x);
			pos.y = bounds.min.y;
			obj.transform.position = pos;
			obj.transform.parent = transform;
			// The target is read once, so ships fly straight and do not follow the panda.
			obj.GetComponent<TorchShip>().Goto(panda.position);
			obj.GetComponent<TorchShip>().explosion = explosion;
			list.Add(obj);
			float r = rate.x + (rate.y - rate.x) * Mathf.Min (1f, (Time.time - startTime) / duration);
			yield return new WaitForSeconds(1 / r);
		}
	}
}
