/*
 * Drives one level from a text script in designArea. Steps are separated by commas, and each step
 * holds an end time in seconds, a spawn rate and enemy enable flags. StartGame applies step 0 to
 * the Enemies spawner, Update moves to the next step when the current one runs out, and
 * Enemies.EndDesign takes over after the last step.
 */
using UnityEngine;

public class Level : MonoBehaviour {
	public Panda panda;
	
	public GameController game;
	public Enemies enemies;
	public TextMesh info;
	
	/// <summary>
	/// Filled in Start with trimmed steps that hold single spaces only, which the field readers
	/// rely on when splitting by ' '.
	/// </summary>
	string[] design;
	public string designArea;
	
	//2 starts condition
	public int missStar;
	public int multipleStar;
	
	int id = 0;
	
	//start time in second
	float startTime = -1;
	
	//forces moving on to the next design step (or end level)
	public bool forceNextTrigger = false;

	// Use this for initialization
	public void StartGame () {
		panda.endDesign = false;
		
		enemies.ClearGame ();
		
		startTime = Time.time;
		id = 0;
			
		enemies.spawnRate = GetSpawnRate (id);
		enemies.enable = GetEnable (id);
		// Update repeats this collapse setup for each later step, so the two places must change
		// together.
		if (enemies.enable[4] || enemies.enable[5]) {
			enemies.colapseGenerateTime = GetEndTime (id);
			enemies.colapseTrigger = true;
		} else {
			enemies.colapseGenerateTime = -1;
		}
		
	}
	
	public void StopGame () {
		enemies.spawnRate = 0;
		// Setting -1 makes Update stop advancing steps until StartGame sets a real start time.
		startTime = -1;
		
		panda.StartCoroutine ("ResetPosition");
	}
	
	void Update() {
		//Return if the design is not open
		if (design.Length == 0) return;
		
		if (startTime != -1) {
			
			bool next = false;
			
			// id is checked first, so GetEndTime never reads past the last step. Each pass
			// restarts startTime, so a second advance in the same frame needs a negative end time,
			// and a forced advance moves exactly one step.
			while (id < design.Length && (forceNextTrigger || Time.time - startTime > GetEndTime (id))) {
				forceNextTrigger = false;
				
				id ++;
				next = true;
				startTime = Time.time;
				
			}
			
			//Update new time
			if (next == true) {
				//start the next level
				if (id < design.Length) {
					enemies.spawnRate = GetSpawnRate (id);
					enemies.enable = GetEnable (id);
					if (enemies.enable[4] || enemies.enable[5]) {
						enemies.colapseGenerateTime = GetEndTime (id);
						enemies.colapseTrigger = true;
					} else {
						enemies.colapseGenerateTime = -1;
					}
					
					enemies.lastTime = 0;
				//Or finish it
				} else {
					EndDesign();
				}
			}
			
			//Debug
			if (id < design.Length)
				info.text = (Time.time - startTime).ToString () + "\n" + design[id];
			
		}
	}
	
	void EndDesign () {
		startTime = -1;
		
		enemies.EndDesign();
	}
	
	public void LevelComplete () {
		enemies.endDesign = false;
		panda.LevelComplete ();
		
		game.gameOver = true;
		game.score.CompleteLevel ();
		
		game.score.ShowResult ();
	}
	
	float GetEndTime (int at) {
		return float.Parse( design[at].Split (' ')[0]);
	}
	float GetSpawnRate (int at) {
		return float.Parse(design[at].Split(' ')[1]);
	}
	/// <summary>
	/// Example: the step "5 1.5 1 0 1" gives end time 5, spawn rate 1.5 and flags true, false,
	/// true, with any further flags false.
	/// </summary>
	bool[] GetEnable (int at) {
		bool[] t = new bool[enemies.enable.Length];
		
		string[] ts = design[at].Split (' ');
		
		for (int i = 0; i < t.Length; i++) {
			// A step with fewer flags than enemies.enable leaves the rest false, and only the
			// exact text "1" enables a flag.
			if (i + 2 >= ts.Length) {
				t[i] = false;
			} else {
				t[i] = ts[i + 2] == "1";
			}
		}
		
		return t;
	}
	
	void Start () {
		designArea = designArea.Trim ();
		
		design = designArea.Split (',');
		for (int i = 0; i < design.Length; i ++) {
			design[i] = design[i].Trim ();
			
			// Scans from right to left and drops one space of each adjacent pair, so a run of any
			// length shrinks to a single space.
			for (int j = design[i].Length - 1; j > 0; j --) {
				if (design[i][j] == ' ' && design[i][j - 1] == ' ') {
					design[i] = design[i].Remove (j, 1);
				}
			}
		}
	}
}
