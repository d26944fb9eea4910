// Runs the example host's commands on a fresh game: every static back to its first value,
// PlayerPrefs in memory, the printed output kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Play {
	static List<object[]> initial = Snapshot ();
	public StringWriter output = new StringWriter ();
	Host host = new Host ();

	public Play () {
		foreach (string name in new[] { "PLAYERPREFS", "PARSE_CONFIG", "FB_SHARE_PRIVACY", "FB_POSTS" }) {
			Environment.SetEnvironmentVariable (name, null);
		}
		foreach (object[] s in initial) {
			((FieldInfo)s[0]).SetValue (null, s[1]);
			if (s[1] is IDictionary d) {
				d.Clear ();
				foreach (DictionaryEntry e in (List<DictionaryEntry>)s[2]) {
					d[e.Key] = e.Value;
				}
			} else if (s[1] is IList l && !(s[1] is Array)) {
				l.Clear ();
				foreach (object o in (List<object>)s[2]) {
					l.Add (o);
				}
			}
		}
		Console.SetOut (output);
	}

	static List<object[]> Snapshot () {
		List<object[]> list = new List<object[]> ();
		foreach (Assembly a in new[] { typeof (Stone).Assembly, typeof (Host).Assembly }) {
			foreach (Type t in a.GetTypes ().Where (t => !t.ContainsGenericParameters)) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsLiteral && !f.IsInitOnly) {
						object v = f.GetValue (null);
						object items = v is IList l ? l.Cast<object> ().ToList () : null;
						if (v is IDictionary d) {
							List<DictionaryEntry> entries = new List<DictionaryEntry> ();
							foreach (DictionaryEntry e in d) {
								entries.Add (e);
							}
							items = entries;
						}
						list.Add (new object[] { f, v, items });
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Runs the commands and answers what they printed.
	/// </summary>
	public string Do (params string[] commands) {
		int start = output.GetStringBuilder ().Length;
		foreach (string c in commands) {
			host.Run (c);
		}
		return output.ToString ().Substring (start);
	}

	/// <summary>
	/// From the map, a tap on the stone opens its scene and Start starts the level.
	/// </summary>
	public static Play Level (int stone) {
		Play play = new Play ();
		Returning ();
		play.Do ("load Level", "wait 0.5", "tap \"Stone " + stone + "\"", "wait 1.2", "tap Start", "wait 1.6");
		return play;
	}

	/// <summary>
	/// Runs frames until done, for 30 seconds at most.
	/// </summary>
	public void Until (Func<bool> done) {
		for (int i = 0; i < 1800 && !done (); i++) {
			Do ("wait 0.0167");
		}
	}

	public static int Count (string name) {
		return Player.objects.Count (o => o.name == name);
	}

	public static GameObject Find (string name) {
		return Host.Find (name);
	}

	public static T Get<T> (string name) where T : class {
		return Host.Find (name).GetComponent<T> ();
	}

	public static string Text (string name) {
		return Get<TextMesh> (name).text;
	}

	public static bool Active (string name) {
		return Find (name).activeInHierarchy;
	}

	public static float Y (string name) {
		return Find (name).transform.position.y;
	}

	/// <summary>
	/// A launch after the first: the free-to-play notice and the rating prompt are behind.
	/// </summary>
	public static void Returning () {
		PlayerPrefs.SetString (Butterfly.KEY_FIRST_OPEN_TIME, DateTime.UtcNow.Ticks.ToString ());
		PlayerPrefs.SetString (Butterfly.KEY_RATING_TIME, DateTime.UtcNow.Ticks.ToString ());
	}
}
