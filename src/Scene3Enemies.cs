/*
 * Spawns a level's enemies in a column above the camera and keeps the attackable ones in spawn
 * order. It then turns proximity and swipes into hits or a loss. Start places every spawn at once.
 * Each Update, CheckEnemy makes nearby enemies vunerable, auto-punches any in the panda's column,
 * and lets one that comes too close kill the panda. The level completes once the spawn count is
 * used up and the panda has climbed past the last spawn height. MoveLeft and MoveRight are called
 * by the swipe handler.
 */
using System.Collections.Generic;
using UnityEngine;
public class Scene3Enemies : MonoBehaviour
{
    public Transform cam;
    public GameObject[] enemyList;
    public float distance;
    private float spawnY;
    public PandaUp panda;
    public float[] spawnX;
    public int length;
    public LevelComplete levelComplete;
    public FollowCam followCam;
    public Scene3Score score;
    bool won = false;

    /// <summary>
    /// Ordered by increasing height, since enemies are added as spawnY grows and RemoveAt keeps
    /// that order.
    /// </summary>
    List<Scene3Enemy> enemies = new List<Scene3Enemy>();

    int totalScore;
    public AudioSource audioPunch;

    public void MoveLeft()
    {
        if (!panda.alive) return;
        if (panda.xIndex == 0) return;
        int i = 0;
        bool killed = false;
        // Scans from the lowest enemy and stops at the first one that is not vunerable. Each
        // vunerable enemy left of the panda's current column is kicked, and the panda takes its
        // column, so any later hit must lie further left. From column 2, enemies in columns 1 and
        // then 0 are both hit.
        while (i < enemies.Count && enemies[i].vunerable) 
        {   
            if (enemies[i].xIndex < panda.xIndex) 
            {
                panda.xIndex = enemies[i].xIndex;
                audioPunch.Play();
                panda.Kill(enemies[i].transform.position, -1);                
                enemies[i].Die(-1);
                enemies.RemoveAt(i);
                killed = true;
            } 
            else 
            {
                i++;
            }
        }
        // With no hit the panda steps one column left; the guard above keeps the index from going
        // below 0.
        if (!killed) 
        {
            panda.xIndex--;
            panda.MoveToX(spawnX[panda.xIndex]);
        }
    }

    public void MoveRight()
    {
        if (!panda.alive) return;
        // Mirrors MoveLeft and is bounded by the last index of spawnX.
        if (panda.xIndex == spawnX.Length - 1) return;
        int i = 0;
        bool killed = false;
        while (i < enemies.Count && enemies[i].vunerable) 
        {
            if (enemies[i].xIndex > panda.xIndex) 
            {
                panda.xIndex = enemies[i].xIndex;
                audioPunch.Play();
                panda.Kill(enemies[i].transform.position, 1);
                enemies[i].Die(1);
                enemies.RemoveAt(i);
                killed = true;
            } 
            else 
            {
                i++;
            }
        }
        if (!killed) 
        {
            panda.xIndex++;
            panda.MoveToX(spawnX[panda.xIndex]);
        }
    }

    void CheckEnemy()
    {
        int i = 0;          
        // Enemies within 3 units above the panda become vunerable, and one in the panda's column
        // is punched at once without a swipe.
        while (i < enemies.Count && enemies[i].transform.position.y - panda.transform.position.y < 3) 
        {
            enemies[i].Vunerable();
            if (enemies[i].xIndex == panda.xIndex) 
            {
                audioPunch.Play();
                panda.Kill(enemies[i].transform.position, 0);
                enemies[i].Die(0);
                enemies.RemoveAt(i);
            } 
            else 
            {
                i++;
            }
        }
        i = 0;            
        // An enemy within 1.5 units attacks and kills the panda; Die clears alive, so this loop
        // runs at most once per call.
        while (panda.alive && i < enemies.Count && enemies[i].transform.position.y - panda.transform.position.y < 1.5f) 
        {
            enemies[i].Attack(panda.transform.position);
            panda.Die();
            audioPunch.Play();
            i++;
        }
    }

	// Use this for initialization
	void Start ()
    {
        panda.xIndex = 1;
        // The first spawn sits 7 units above the camera.
        spawnY = cam.position.y + 7;
        GenerateEnemy();
	}
	
	// Update is called once per frame
	void Update ()
    {
        CheckEnemy();
        if(!won)
        {
            if (length == 0 && panda.transform.position.y > spawnY)
            {
                won = true;
                followCam.enable = false;
                // Mistakes are spawned points that were not collected. For example, totalScore 20
                // and score 18 give 2 and earn 2 stars; more than 3 earns 1 star.
                int mistake = totalScore - score.score;
                if (mistake == 0)
                    levelComplete.star = 3;
                else if (mistake <= 3)
                    levelComplete.star = 2;
                else
                    levelComplete.star = 1;
                LevelSelector.LevelComplete(levelComplete.star);
                levelComplete.Complete();
            }
        }
	}

    void GenerateEnemy()
    {
        while (length > 0) 
        {
            length--;
            // Picks a random prefab and a random column. Full-width enemies are drawn at x 0 but
            // still keep the random column index used for matching.
            GameObject spawn = (GameObject)Instantiate(enemyList[Random.Range(0, enemyList.Length)]);
            Scene3Enemy enemy = spawn.GetComponent<Scene3Enemy>();
            Vector3 pos = spawn.transform.position;
            pos.y = spawnY;
            int xIndex = Random.Range(0, spawnX.Length);
            pos.x = enemy.fullWidth ? 0 : spawnX[xIndex];
            spawn.transform.position = pos;
            spawn.transform.parent = transform;
            // The next spawn is placed higher by distance plus this enemy's adjustDistance.
            spawnY += distance;
            totalScore += enemy.score;
            spawnY += enemy.adjustDistance;
            
            enemy.xIndex = xIndex;
            // Every spawn adds to totalScore, but only attackable ones are tracked for hits and
            // attacks.
            if (enemy.attackable)
                enemies.Add(enemy);
        }
    }
}
