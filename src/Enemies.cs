/*
 * Spawns enemies at a timed rate from the enabled prefabs, tracks them in a list, and resolves the
 * player's left and right attacks against them. An attack kills every vulnerable enemy on its side
 * and scores the hits, or a miss. After EndDesign stops spawning, an attack completes the level
 * once the list is empty. Collapse mode is armed by colapseTrigger together with
 * colapseGenerateTime. It spawns a stacked batch at once and sets the level's forceNextTrigger
 * when no tracked enemy is above the panda. ClearGame resets all of this for a new run.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemies : MonoBehaviour {

	public Panda panda;
	public GameController game;
	public GameObject[] enemies;
	public bool[] enable;
	public float lastTime;
	public float spawnRate = 1;
	public float colapseGenerateTime = -1;
	public Score score;
	public Animator camAnimator;
	public bool endDesign;

	public bool colapseTrigger;

	/// <summary>
	/// Destroyed enemies stay in the list as null entries until an attack or EndDesign removes
	/// them.
	/// </summary>
	private List<Enemy> list = new List<Enemy>();
	/// <summary>
	/// -1 means no collapse batch has been stacked yet; each timed spawn sets it back to -1.
	/// </summary>
	private float lastRockPosition = -1;
	
	public void ClearGame()
	{
		for( int i = 0; i < list.Count; i++)
		{
			if(list[i] != null)
			{
				Destroy(list[i].gameObject);
			}
		}

		list.Clear();
		lastRockPosition = -1;
		colapseTrigger = false;
		colapseGenerateTime = -1;
		endDesign = false;
	}

	public void EndDesign(){
		spawnRate = 0;
		endDesign = true;

		// If no enemies remain when the design ends, the level completes at once, and otherwise it
		// completes on the attack that clears the last one. Enemies already destroyed do not count.
		list.RemoveAll(e => e == null);
		if( list.Count == 0)
		{
			game.level.LevelComplete();
		}
	}

	private void FinishAttack(){
		if( endDesign && list.Count == 0)
		{
			game.level.LevelComplete();
		}
	}

	public void AttackLeft()
	{
		int j = 0;
		int hit = 0;
		// j advances only when nothing is removed, because RemoveAt shifts the next entry into
		// slot j.
		while( j < list.Count )
		{
			if(list[j] == null)
			{
				list.RemoveAt(j);				
			}
			else if(!list[j].rightSide && list[j].vunerable)
			{
				if(list[j].requireJump)
				{
					panda.ApproachTarget(list[j].pos.position);
				}

				hit ++;
				list[j].Die();
				list.RemoveAt(j);
			}
			else
			{
				j++;
			}
		}

		if( hit > 0)
		{
			score.IncreaseScore(hit);
			camAnimator.SetTrigger("shake");

			FinishAttack();

		}
		else{
			score.Miss();

			FinishAttack();
		}
	}

	public void AttackRight()
	{
		int j = 0;
		int hit = 0;
		while( j < list.Count )
		{
			
			if(list[j] == null)
			{
				list.RemoveAt(j);

			}
			else if(list[j].rightSide && list[j].vunerable)
			{

				if(list[j].requireJump)
				{
					panda.ApproachTarget(list[j].pos.position);
				}

				hit ++;
				list[j].Die();
				list.RemoveAt(j);
			}
			else
			{

				j++;
			}
		}
		
		if( hit > 0)
		{
			score.IncreaseScore(hit);
			camAnimator.SetTrigger("shake");

			FinishAttack();
		}
		else{
			score.Miss();

			FinishAttack();
		}
	}

	public void Kill(){
		// Die
		if( !game.gameOver )
		{
			game.Die();
			endDesign = false;
		}
	}

	void Update () {

		// Timed spawns run only outside collapse mode. With spawnRate 2, one enemy appears every
		// 0.5 s.
		if( colapseGenerateTime == -1 && spawnRate > 0 && Time.time - lastTime > 1 / spawnRate)
		{
			if( !IsEmpty() )
			{
				int index = RandomAvailableIndex();
				
				GameObject enemy = Instantiate(enemies[index]) as GameObject;
				
				list.Add(enemy.GetComponent<Enemy>());
				
				enemy.GetComponent<Enemy>().enemies = this;
				
				enemy.transform.position += this.transform.position;

				lastRockPosition = -1;
			}
			lastTime = Time.time;
		}

		if(colapseTrigger)
		{
			colapseTrigger = false;

			// The batch size is spawnRate times colapseGenerateTime, rounded up: a rate of 1.5 and
			// a time of 3 give 5 enemies.
			for(int i = 0;i  < spawnRate * colapseGenerateTime; i++)
			{
				int index = RandomAvailableIndex();
				
				GameObject enemy = Instantiate(enemies[index]) as GameObject;
				
				list.Add(enemy.GetComponent<Enemy>());
				
				enemy.GetComponent<Enemy>().enemies = this;
				
				enemy.transform.position += this.transform.position;

				if( lastRockPosition == -1 )
				{
					lastRockPosition = enemy.transform.position.y;
				}
				else{
					Vector3 pos = enemy.transform.position;
					// Each later enemy in the batch sits 5 units above the previous one.
					pos.y = lastRockPosition + 5;
					lastRockPosition = pos.y;
					enemy.transform.position = pos;
				}
			}
		}

		if( colapseGenerateTime != -1 )
		{
			int count = 0;
			for(int i = 0; i < list.Count; i++)
			{
				if(list[i] != null)
				{
					if( list[i].transform.position.y > panda.transform.position.y)
					{
						count++;
					}
				}
			}

			if( count == 0)
			{
				game.level.forceNextTrigger = true;
			}
		}
	}

	private bool IsEmpty(){
		for( int i = 0; i < enable.Length; i++)
		{
			if(enable[i])
			{
				return false;
			}
		}

		return true;
	}

	private int RandomAvailableIndex(){
		int count = 0;
		int[] available = new int[enable.Length];

		for (int i = 0; i < enable.Length; i++) {
						if (enable [i]) {
								available [count] = i;
								count++;
						}
				}

		// Random.Range with ints excludes its maximum, so only the first count entries can be
		// picked.
		return available [Random.Range (0, count)];
	}
}
