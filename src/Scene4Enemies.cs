/*
 * Spawns scene 4 enemies after StartGame. SpawnWolf creates wolfNum wolves at random intervals and
 * raises starTrigger at set points. SpawnBomb loops until stopped from outside; it turns the next
 * spawn into a star when that flag is up and otherwise drops a bomb at a random x. The panda
 * counts wolfCount down.
 */
using UnityEngine;
using System.Collections;

public class Scene4Enemies : MonoBehaviour {
	
	public GameObject wolf;
	public GameObject bomb;
	public GameObject star;
	public float rateMin;
	public float rateMax;
	public float bombRateMin;
	public float bombRateMax;
	public int wolfNum;
	public int wolfCount;
	public Vector2 bombXRange;
	public Vector2 starXRange;
	bool starTrigger;

	public void StartGame () {
		StartCoroutine ("SpawnWolf");
		StartCoroutine ("SpawnBomb");
		wolfCount = wolfNum;
	}

	IEnumerator SpawnBomb () {
		while (true) {
			if (starTrigger) {
				starTrigger = false;
				GameObject g = Instantiate (star) as GameObject;
				Vector3 pos = g.transform.position;
				pos.x = Random.Range (starXRange.x, starXRange.y);
				g.transform.position = pos;
				// After a star the wait is 1 / bombRateMin, the longest bomb gap when bombRateMin
				// is the lower rate.
				yield return new WaitForSeconds (1f / bombRateMin);
			}
			else {
				GameObject g = Instantiate (bomb) as GameObject;
				Vector3 pos = g.transform.position;
				pos.x = Random.Range (bombXRange.x, bombXRange.y);
				g.transform.position = pos;
				yield return new WaitForSeconds (1f / Random.Range (bombRateMin, bombRateMax));
			}
		}
	}

	IEnumerator SpawnWolf () {

		int i = 0;
		while (i < wolfNum) {

			// With wolfNum 12 this is i % 4 == 2, so stars are queued at i = 2, 6 and 10.
			if (i % (wolfNum / 3) == wolfNum / 6) {
				starTrigger = true;
			}

			GameObject g = Instantiate (wolf) as GameObject;
			g.transform.parent = transform;
			yield return new WaitForSeconds (1f / Random.Range (rateMin, rateMax));
			i++;
		}
	}
}
