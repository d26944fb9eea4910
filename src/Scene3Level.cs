/*
 * Per-level settings: the number of spawns and the prefabs to pick from.
 */
using UnityEngine;

public class Scene3Level : MonoBehaviour {
	public int length;

    public GameObject[] enemyList;
}
