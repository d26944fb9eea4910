/*
 * Waits timer seconds after Start in a coroutine, then destroys its own game object.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroy : MonoBehaviour {

	public float timer;

	// Use this for initialization
	void Start () {
		StartCoroutine("Destroy");
	}

	private IEnumerator Destroy()
	{
		yield return new WaitForSeconds(timer);
		Destroy(gameObject);
	}
}
