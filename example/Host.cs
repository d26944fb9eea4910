// Does Unity's part for the example: builds scenes in code, runs frames and delivers the input,
// contacts and animation events read as commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

public class Host {
	static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)> ();

	public static Dictionary<string, Action> scenes = new Dictionary<string, Action> {
		{ "Level", MapScene.Build },
		{ "Scene 1", SceneOne.Build },
		{ "Scene 3", SceneThree.Build },
		{ "Scene 4", SceneFour.Build },
		{ "Scene 5", SceneFive.Build },
		{ "Scene 6", SceneSix.Build },
	};

	public void Run (string line) {
		int hash = line.IndexOf ('#');
		if (hash >= 0) {
			line = line.Substring (0, hash);
		}
		List<string> a = new List<string> ();
		foreach (Match m in Regex.Matches (line, "\"([^\"]*)\"|(\\S+)")) {
			a.Add (m.Groups[1].Success ? m.Groups[1].Value : m.Value);
		}
		if (a.Count == 0) {
			return;
		}
		try {
			Command (a);
		} catch (Exception e) when (e is FormatException || e is ArgumentOutOfRangeException) {
			Console.WriteLine ("Cannot read: " + line.Trim ());
		}
	}

	void Command (List<string> a) {
		switch (a[0]) {
		case "load":
			Load (a[1]);
			break;
		case "wait":
			for (int i = (int)Math.Round (Number (a[1]) * 60); i > 0; i--) {
				Frame (null);
			}
			break;
		case "tap":
		case "drag":
			Press (a);
			break;
		case "hit":
			GameObject first = Find (a[1]);
			Contact (first, Find (a[2], g => touching.Contains ((first, g))));
			break;
		case "event":
			GameObject g = Find (a[1]);
			if (g != null) {
				Frame (() => g.SendMessage (a[2]));
			}
			break;
		case "show":
			Show (Find (a[1]));
			break;
		default:
			Console.WriteLine ("Unknown command: " + a[0]);
			break;
		}
	}

	static float Number (string s) {
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Loads a scene as Application.LoadLevel does: the old scene's objects go, statics stay.
	/// </summary>
	public static void Load (string name) {
		Action build;
		if (!scenes.TryGetValue (name, out build)) {
			Console.WriteLine ("Scene \"" + name + "\" is not built");
			return;
		}
		Player.Clear ();
		Input.Clear ();
		touching.Clear ();
		build ();
		Player.Begin ();
		Console.WriteLine ("Loaded scene " + name);
	}

	static void Frame (Action events) {
		Player.Frame (events);
		if (Player.levelToLoad != null) {
			string name = Player.levelToLoad;
			Player.levelToLoad = null;
			Load (name);
		}
	}

	/// <summary>
	/// The first active object of that name, else the first of that name; one that is passed over
	/// is taken only when no other is there.
	/// </summary>
	public static GameObject Find (string name, Predicate<GameObject> passOver = null) {
		GameObject found = null;
		foreach (GameObject g in Player.objects) {
			if (g.name == name && (found == null || Rank (g, passOver) > Rank (found, passOver))) {
				found = g;
			}
		}
		if (found == null) {
			Console.WriteLine ("No object named \"" + name + "\"");
		}
		return found;
	}

	static int Rank (GameObject g, Predicate<GameObject> passOver) {
		return (g.activeInHierarchy ? 2 : 0) + (passOver != null && passOver (g) ? 0 : 1);
	}

	/// <summary>
	/// tap NAME, tap X Y, drag NAME X Y, drag X1 Y1 X2 Y2: presses on the object (or at the
	/// viewport point), moves over a few frames for a drag, and releases; touch and mouse both.
	/// </summary>
	void Press (List<string> a) {
		GameObject target = null;
		Vector3 from;
		if (a.Count == 3 && a[0] == "tap" || a.Count == 5) {
			from = Screen (Number (a[1]), Number (a[2]));
			target = Under (Camera.main.ScreenToWorldPoint (from));
		} else {
			target = Find (a[1]);
			if (target == null) {
				return;
			}
			if (!target.activeInHierarchy) {
				Console.WriteLine ("\"" + a[1] + "\" is not active");
				return;
			}
			from = Camera.main.WorldToScreenPoint (target.transform.position);
			from.z = 0;
		}
		Vector3 to = a[0] == "tap" ? from : Screen (Number (a[a.Count - 2]), Number (a[a.Count - 1]));
		Input.Set (TouchPhase.Began, from);
		Frame (() => Mouse (target, "OnMouseDown"));
		if (a[0] == "drag") {
			for (int i = 1; i <= 10; i++) {
				Input.Set (TouchPhase.Moved, from + (to - from) * (i / 10f));
				Frame (() => Mouse (target, "OnMouseDrag"));
			}
		}
		Input.Set (TouchPhase.Ended, to);
		Frame (() => Mouse (target, "OnMouseUp"));
		Input.Clear ();
	}

	/// <summary>
	/// The object whose collider is under the point, the nearest to the camera first, as Unity
	/// sends mouse events.
	/// </summary>
	static GameObject Under (Vector3 p) {
		GameObject found = null;
		foreach (GameObject g in Player.objects) {
			Collider2D c = g.GetComponent<Collider2D> ();
			if (c != null && g.activeInHierarchy && c.bounds.min.x <= p.x && p.x <= c.bounds.max.x && c.bounds.min.y <= p.y && p.y <= c.bounds.max.y && (found == null || g.transform.position.z < found.transform.position.z)) {
				found = g;
			}
		}
		return found;
	}

	static Vector3 Screen (float x, float y) {
		return new Vector3 (x * UnityEngine.Screen.width, y * UnityEngine.Screen.height, 0);
	}

	static void Mouse (GameObject target, string message) {
		if (target != null && target.activeInHierarchy) {
			target.SendMessage (message);
		}
	}

	/// <summary>
	/// Both objects' scripts get OnTriggerEnter2D when either collider is a trigger, else
	/// OnCollisionEnter2D. A contact enters once: the next one of the same name is taken after.
	/// </summary>
	static void Contact (GameObject a, GameObject b) {
		if (a == null || b == null) {
			return;
		}
		touching.Add ((a, b));
		Collider2D ca = Collider (a);
		Collider2D cb = Collider (b);
		if (ca == null || cb == null) {
			Console.WriteLine ("No collider on \"" + (ca == null ? a.name : b.name) + "\"");
			return;
		}
		Frame (() => {
			if (ca.isTrigger || cb.isTrigger) {
				a.SendMessage ("OnTriggerEnter2D", cb);
				b.SendMessage ("OnTriggerEnter2D", ca);
			} else {
				a.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = b });
				b.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = a });
			}
		});
	}

	static Collider2D Collider (GameObject g) {
		Collider2D c = g.GetComponent<Collider2D> ();
		for (int i = 0; c == null && i < g.transform.childCount; i++) {
			c = g.transform.GetChild (i).gameObject.GetComponent<Collider2D> ();
		}
		return c;
	}

	/// <summary>
	/// What a player would see of the object: active or not, position, text, animator state,
	/// sound, colour and what it holds.
	/// </summary>
	static void Show (GameObject g) {
		if (g == null) {
			return;
		}
		string s = g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + " at " + g.transform.position;
		if (g.transform.eulerAngles.z != 0) {
			s += ", turned " + g.transform.eulerAngles.z.ToString ("F0") + " degrees";
		}
		TextMesh text = g.GetComponent<TextMesh> ();
		if (text != null) {
			s += ", text \"" + text.text.Replace ("\n", "\\n") + "\"";
		}
		Animator anim = g.GetComponent<Animator> ();
		if (anim != null) {
			List<string> bools = new List<string> ();
			foreach (KeyValuePair<string, bool> p in anim.bools) {
				bools.Add (p.Key + "=" + p.Value);
			}
			int n = Math.Max (0, anim.triggers.Count - 5);
			s += ", animator triggers [" + string.Join (", ", anim.triggers.GetRange (n, anim.triggers.Count - n)) + "] bools [" + string.Join (", ", bools) + "] speed " + anim.speed;
		}
		AudioSource audio = g.GetComponent<AudioSource> ();
		if (audio != null) {
			s += ", sound " + (audio.isPlaying ? "playing" : "stopped");
		}
		SpriteRenderer sprite = g.GetComponent<SpriteRenderer> ();
		if (sprite != null) {
			s += ", colour " + sprite.color;
		}
		List<string> children = new List<string> ();
		for (int i = 0; i < g.transform.childCount; i++) {
			GameObject c = g.transform.GetChild (i).gameObject;
			TextMesh t = c.GetComponent<TextMesh> ();
			children.Add (c.name + (c.activeSelf ? "" : " (inactive)") + (t == null || t.text == "" ? "" : " \"" + t.text + "\""));
		}
		if (children.Count > 0) {
			s += ", holds " + string.Join (", ", children);
		}
		Console.WriteLine (s);
	}
}
