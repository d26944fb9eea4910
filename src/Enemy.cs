/*
 * Holds the flags that Enemies checks when attacking. Die destroys the enemy, and Kill ends the
 * run through Enemies.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public Enemies enemies;
	public bool vunerable;
	public bool rightSide;

	public Transform pos;

	public bool requireJump;

	public virtual void Die()
	{
		Destroy(gameObject);
	}

	private void Safe()
	{
		vunerable = false;
	}

	private void Vunerable()
	{
		vunerable = true;
	}

	private void Kill()
	{
		enemies.Kill();
	}
}
