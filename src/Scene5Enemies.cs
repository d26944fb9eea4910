/*
 * Lays out scene 5 obstacles ahead of the camera and grades the finish. After StartGame, each
 * frame places random prefabs at spawnY while spawnY is below the camera's y plus twice its
 * orthographic size, advancing by spacing and summing their coins. When none are left and the boat
 * passes spawnY, it straightens the boat and awards stars.
 */
using UnityEngine;

public class Scene5Enemies : MonoBehaviour {
	
	public Transform cam;
	public GameObject[] enemies;
	public int length;
	public float distance;
	public PandaBoat panda;
	public Scene3Score score;
	public LevelComplete levelComplete;
	float spawnY;
	bool started;
	bool finished;
	int totalScore;
	
	public void StartGame () {
		spawnY = cam.position.y + 10;
		started = true;
		score.Reset ();
	}
	
	void Update () {
		if (started) {
			GenerateEnemy();
			if (!finished && length == 0) {
				if (panda.transform.position.y > spawnY) {
					finished = true;
					panda.GoStraight();
					// Missing no coins gives 3 stars, up to 4 missed gives 2, and more gives 1.
					// For example, 20 placed and 17 taken leaves 3 missed, so 2 stars.
					if (totalScore - score.score <= 0)
						levelComplete.star = 3;
					else if (totalScore - score.score <= 4)
						levelComplete.star = 2;
					else
						levelComplete.star = 1;
					levelComplete.Complete ();
					LevelSelector.LevelComplete (levelComplete.star);
				}
			}
		}
	}
	
	void GenerateEnemy () {
		while (length > 0 && cam.position.y + Camera.main.orthographicSize * 2 > spawnY) {
			length--;
			GameObject g = Instantiate (enemies[Random.Range (0, enemies.Length)]) as GameObject;
			Vector3 pos = g.transform.position;
			pos.y = spawnY;
			g.transform.position = pos;
			g.transform.parent = transform;
			spawnY += distance + g.GetComponent<Scene5CoinGroup>().distance;
			totalScore += g.GetComponent<Scene5CoinGroup>().totalCoin;
		}
	}
}
