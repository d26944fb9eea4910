/*
 * Shows hp as a bar. StartGame refills to maxHp, Damage lowers hp but not below zero, and SetHp
 * scales the bar's width to hp/maxHp and blends minColor toward maxColor by that fraction.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {

	public SpriteRenderer bar;
	public Color minColor;
	public Color maxColor;
	public int maxHp;
	public int hp;

	public void StartGame () {
		hp = maxHp;
		SetHp ();
	}

	public void Damage (int amount) {
		hp = Mathf.Max (0, hp - amount);
		SetHp ();
	}

	void SetHp () {
		Vector3 scale = bar.transform.localScale;
		scale.x = (float)hp / maxHp;
		bar.transform.localScale = scale;
		bar.color = minColor + (maxColor - minColor) * scale.x;
	}
}
