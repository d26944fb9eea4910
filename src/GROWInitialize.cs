/*
 * Calls GrowHighway.Initialize once when the object starts; Update does nothing.
 */
using UnityEngine;
using Grow.Highway;

public class GROWInitialize : MonoBehaviour {

	void Start () {
        GrowHighway.Initialize();
	}

	void Update () {
	}
}
