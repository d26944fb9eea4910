// Stand-in for the Unity engine's runtime services: time, touch and mouse input, PlayerPrefs,
// logging, level loading and WaitForSeconds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class Time {
		public const float fixedDeltaTime = 1f / 60;

		public static float time { get { return Player.frame * fixedDeltaTime; } }
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// One touch and the mouse, set together by the host as a phone does.
	/// </summary>
	public static class Input {
		public static int touchCount;
		public static Vector3 mousePosition;
		static Touch touch;
		static bool button;

		public static Touch GetTouch (int index) {
			return touch;
		}

		public static bool GetMouseButton (int index) {
			return button;
		}

		/// <summary>
		/// For the host: the pointer is down at screenPosition in this phase; Ended releases it.
		/// </summary>
		public static void Set (TouchPhase phase, Vector3 screenPosition) {
			touchCount = 1;
			touch = new Touch { phase = phase, position = screenPosition };
			mousePosition = screenPosition;
			button = phase != TouchPhase.Ended;
		}

		public static void Clear () {
			touchCount = 0;
			button = false;
		}
	}

	/// <summary>
	/// Kept in the plain-text file that PLAYERPREFS names, else in memory.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					string file = Environment.GetEnvironmentVariable ("PLAYERPREFS");
					if (!string.IsNullOrEmpty (file) && File.Exists (file)) {
						foreach (string line in File.ReadAllLines (file)) {
							int tab = line.IndexOf ('\t');
							if (tab > 0) {
								values[line.Substring (0, tab)] = line.Substring (tab + 1);
							}
						}
					}
				}
				return values;
			}
		}

		static string Get (string key) {
			string v;
			return Values.TryGetValue (key, out v) ? v : null;
		}

		static void Set (string key, string value) {
			Values[key] = value;
			string file = Environment.GetEnvironmentVariable ("PLAYERPREFS");
			if (!string.IsNullOrEmpty (file)) {
				List<string> lines = new List<string> ();
				foreach (KeyValuePair<string, string> p in values) {
					lines.Add (p.Key + "\t" + p.Value);
				}
				File.WriteAllLines (file, lines);
			}
		}

		public static int GetInt (string key) {
			int i;
			return int.TryParse (Get (key), out i) ? i : 0;
		}

		public static float GetFloat (string key) {
			float f;
			return float.TryParse (Get (key), NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0;
		}

		public static string GetString (string key) {
			return Get (key) ?? "";
		}

		public static void SetInt (string key, int value) {
			Set (key, value.ToString ());
		}

		public static void SetFloat (string key, float value) {
			Set (key, value.ToString ("R", CultureInfo.InvariantCulture));
		}

		public static void SetString (string key, string value) {
			Set (key, value);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message == null ? "Null" : message.ToString ());
		}
	}

	public static class Application {
		public static int targetFrameRate;

		/// <summary>
		/// The host loads the scene after the frame.
		/// </summary>
		public static void LoadLevel (string name) {
			Player.levelToLoad = name;
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL " + url);
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
