/*
 * Per-prefab data read by Scene5Enemies: the extra spacing after this group and the coins it
 * holds.
 */
using UnityEngine;

public class Scene5CoinGroup : MonoBehaviour {

	public float distance;
	public int totalCoin;

}
