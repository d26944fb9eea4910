using UnityEngine;

public class LevelSelector : MonoBehaviour {
	/*
	 * DO NOT EDIT DIRECTLY ----- should only edit at game start
	 * - Setting: number of star earned at level
	 * - Preunlock: The first time unlock
	 * - Unlock timer
	 */
	public static string STAR_PRE = "Star ";
	public static string PREUNLOCK_PRE = "Preunlock ";
	public static string UNLOCK_TIMER_PRE = "Unlock Timer ";
	
	/**
	 * Call when complete level
	 * Reset level to 0
	 */
	public static void LevelComplete (int star) {
		int currentStar = PlayerPrefs.GetInt (STAR_PRE + level);
		if (star > currentStar)
			PlayerPrefs.SetInt (STAR_PRE + level, star);
			
		level = 0;
	}
	
	//Current level
	public static int level = 0;
}
