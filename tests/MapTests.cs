/*
 * Checks the level map: scrolling by dragging and the spring back, opening a level by tapping a
 * stone, groups that unlock on a timer, the reset buttons and the first-launch notice. The tests
 * set star, preunlock and timer prefs before loading Level, then read object positions and texts.
 * Index i in the star prefs belongs to "Stone i+1".
 */
using System;
using UnityEngine;
using Xunit;

public class MapTests {
	[Fact]
	public void DragScrollsTheMapAndItSpringsBack () {
		Play play = new Play ();
		Play.Returning ();
		// A drag from 0.7 down to 0.3 of the screen height lifts the map above 3. After three
		// seconds it settles back within 0.05 of zero.
		play.Do ("load Level", "wait 0.5", "drag 0.9 0.7 0.9 0.3");
		Assert.True (Play.Y ("Map") > 3);
		play.Do ("wait 3");
		Assert.InRange (Play.Y ("Map"), -0.05f, 0.05f);
	}

	[Fact]
	public void TapOnAStoneOpensItsLevelButADragDoesNot () {
		Play play = new Play ();
		Play.Returning ();
		// Two stars for level index 0 appear as a "2 Stars(Clone)" child under Stone 1.
		PlayerPrefs.SetInt (LevelSelector.STAR_PRE + 0, 2);
		play.Do ("load Level", "wait 0.5");
		Assert.Equal ("2 Stars(Clone)", Find ("Stone 1").transform.GetChild (0).gameObject.name);
		// A drag that starts on a stone must not open its scene.
		string log = play.Do ("drag \"Stone 2\" 0.5 0.6", "wait 0.5");
		Assert.DoesNotContain ("Scene 1", log);
		log = play.Do ("tap \"Stone 2\"", "wait 1.5");
		// Tapping Stone 2 selects level index 1, loads Scene 1 and saves the map position as
		// lastLevel.
		Assert.Equal (1, LevelSelector.level);
		Assert.Contains ("Scene 1", log);
		Assert.Equal (-2.5f, PlayerPrefs.GetFloat ("lastLevel"));
	}

	static GameObject Find (string name) {
		return Play.Find (name);
	}

	[Fact]
	public void ReachingANewGroupStartsItsWaitAndTheNextGroupOpensWhenItEnds () {
		Play play = new Play ();
		Play.Returning ();
		// One star on each of the first six levels reaches the next group, and that group's
		// two-hour wait starts.
		for (int i = 0; i < 6; i++) {
			PlayerPrefs.SetInt (LevelSelector.STAR_PRE + i, 1);
		}
		play.Do ("load Level", "wait 1.5");
		Assert.True (Play.Active ("Unlock In"));
		Assert.Matches ("^1h 59m 5[0-9]s$", Play.Text ("Timer"));
		Assert.False (Play.Active ("More Levels"));
		Assert.Equal (5, Play.Y ("Locked"));

		// Putting group 2's unlock timer three hours in the past ends its wait, so the next load
		// shows Finish All and moves Locked up to 11.
		PlayerPrefs.SetString (LevelSelector.UNLOCK_TIMER_PRE + 2, DateTime.UtcNow.AddHours (-3).Ticks.ToString ());
		play.Do ("load Level", "wait 0.5");
		Assert.True (Play.Active ("Finish All"));
		Assert.False (Play.Active ("Unlock In"));
		Assert.Equal (11, Play.Y ("Locked"));

		// With all sixteen levels starred, preunlocked and past their timers, a full drag upward
		// must not throw. It must also leave the map at 13.5 or higher.
		for (int i = 0; i < 16; i++) {
			PlayerPrefs.SetInt (LevelSelector.STAR_PRE + i, 1);
			PlayerPrefs.SetInt (LevelSelector.PREUNLOCK_PRE + i, 1);
			PlayerPrefs.SetString (LevelSelector.UNLOCK_TIMER_PRE + i, DateTime.UtcNow.AddHours (-3).Ticks.ToString ());
		}
		string log = play.Do ("load Level", "wait 0.5", "drag 0.1 0.9 0.1 0.1", "wait 3");
		Assert.DoesNotContain ("Exception", log);
		Assert.True (Play.Active ("More Levels"));
		Assert.True (Play.Y ("Map") >= 13.5f);
	}

	[Fact]
	public void ResetButtonsClearStarsAndTimersAndReloadTheMap () {
		Play play = new Play ();
		Play.Returning ();
		PlayerPrefs.SetInt (LevelSelector.STAR_PRE + 3, 3);
		PlayerPrefs.SetInt (LevelSelector.PREUNLOCK_PRE + 2, 1);
		play.Do ("load Level", "wait 0.5");
		// Each reset button clears its prefs and then reloads the Level scene.
		Assert.Contains ("Loaded scene Level", play.Do ("tap \"Reset Stars\"", "wait 0.1"));
		Assert.Equal (0, PlayerPrefs.GetInt (LevelSelector.STAR_PRE + 3));
		Assert.Contains ("Loaded scene Level", play.Do ("tap \"Reset Timers\"", "wait 0.1"));
		Assert.Equal (0, PlayerPrefs.GetInt (LevelSelector.PREUNLOCK_PRE + 2));
	}

	[Fact]
	public void FirstLaunchShowsTheNoticeAndTheButterflyOpensTheMenu () {
		Play play = new Play ();
		play.Do ("load Level", "wait 0.5");
		Assert.True (Play.Active ("Menu Free To Play"));
		// While the notice is open, a drag does not scroll the map.
		play.Do ("drag 0.9 0.7 0.9 0.3");
		Assert.Equal (0, Play.Y ("Map"));
		play.Do ("tap Close", "tap Butterfly", "wait 0.2");
		Assert.True (Play.Active ("Menu Main"));
		play.Do ("tap Rate", "tap Back");
		Assert.True (Play.Active ("Menu Main"));
		Assert.False (Play.Active ("Menu Rate"));
		// With the menu closed, the same drag lifts the Butterfly above -2.5 and tilts it by 1 to
		// 31 degrees.
		play.Do ("tap Close", "drag 0.9 0.7 0.9 0.3", "wait 0.1");
		Assert.True (Play.Y ("Butterfly") > -2.5f);
		Assert.InRange (Play.Get<Transform> ("Butterfly").eulerAngles.z, 1, 31);

		play = new Play ();
		// Any stored first-open time keeps the notice from opening.
		PlayerPrefs.SetString (Butterfly.KEY_FIRST_OPEN_TIME, "1");
		play.Do ("load Level", "wait 0.5");
		Assert.False (Play.Active ("Dialog"));
	}
}
