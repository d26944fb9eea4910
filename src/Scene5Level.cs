/*
 * Per-level obstacle prefabs and how many to place, copied into Scene5Enemies by Scene5LevelGroup.
 */
using UnityEngine;

public class Scene5Level : MonoBehaviour {

	public GameObject[] enemies;
	public int length;
}
