/*
 * Per-level wolf count and spawn rate ranges, copied into Scene4Enemies by Scene4LevelGroup.
 */
using UnityEngine;

public class Scene4Level : MonoBehaviour {

	public int wolfNum;
	public float rateMin;
	public float rateMax;
	public float bombRateMin;
	public float bombRateMax;
}
