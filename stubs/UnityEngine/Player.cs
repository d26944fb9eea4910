// Stand-in for the Unity engine's player loop, driven by the host: activation, messages in Unity's
// order, coroutines, the physics step, Instantiate with copied hierarchies and Destroy at the end
// of the frame. Tasks continued during a frame run on the main thread after it, as callbacks do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine {
	public static class Player {
		internal class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public int frame;
			public float wake;
		}

		class MainThread : TaskScheduler {
			public Queue<Task> queue = new Queue<Task> ();

			protected override void QueueTask (Task task) {
				lock (queue) {
					queue.Enqueue (task);
				}
			}

			protected override bool TryExecuteTaskInline (Task task, bool queued) {
				return false;
			}

			protected override IEnumerable<Task> GetScheduledTasks () {
				return queue.ToArray ();
			}

			public void Drain () {
				while (true) {
					Task t;
					lock (queue) {
						if (queue.Count == 0) {
							return;
						}
						t = queue.Dequeue ();
					}
					TryExecuteTask (t);
					if (t.IsFaulted) {
						Debug.Log ("Exception in a task: " + t.Exception.InnerException.Message);
					}
				}
			}
		}

		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<Object> doomed = new List<Object> ();
		public static int frame;
		public static string levelToLoad;
		static bool running;
		static MainThread mainThread = new MainThread ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		/// <summary>
		/// Drops every object of the running scene; the next objects made are the new scene's.
		/// </summary>
		public static void Clear () {
			foreach (GameObject g in objects) {
				g.destroyed = true;
			}
			objects.Clear ();
			routines.Clear ();
			doomed.Clear ();
			running = false;
		}

		/// <summary>
		/// Keeps a built object out of the running scene as an inactive template.
		/// </summary>
		public static GameObject Prefab (GameObject g) {
			g.active = false;
			Walk (g, o => objects.Remove (o));
			return g;
		}

		/// <summary>
		/// Starts the scene that the builder wired: active objects get OnEnable.
		/// </summary>
		public static void Begin () {
			running = true;
			foreach (GameObject g in objects.ToArray ()) {
				if (g.activeInHierarchy) {
					Broadcast (g, "OnEnable");
				}
			}
		}

		/// <summary>
		/// One frame of 1/60 s; events (input, contacts, animation events) come after physics.
		/// </summary>
		public static void Frame (Action events = null) {
			Task t = new Task (() => {
				StartAll ();
				BroadcastAll ("FixedUpdate");
				Physics ();
				if (events != null) {
					events ();
				}
				StartAll ();
				BroadcastAll ("Update");
				foreach (Routine r in routines.ToArray ()) {
					if (routines.Contains (r) && r.frame < frame && Time.time >= r.wake - 0.0001f) {
						Step (r);
					}
				}
				BroadcastAll ("OnGUI");
				foreach (Object o in doomed.ToArray ()) {
					Remove (o);
				}
				doomed.Clear ();
				frame++;
			});
			t.Start (mainThread);
			mainThread.Drain ();
		}

		static void StartAll () {
			foreach (GameObject g in objects.ToArray ()) {
				if (!g.destroyed && g.activeInHierarchy) {
					foreach (Component c in g.components.ToArray ()) {
						if (c is MonoBehaviour b && !b.started && !b.destroyed) {
							b.started = true;
							Call (b, "Start", null);
						}
					}
				}
			}
		}

		static void BroadcastAll (string method) {
			foreach (GameObject g in objects.ToArray ()) {
				if (!g.destroyed && g.activeInHierarchy) {
					Broadcast (g, method);
				}
			}
		}

		static void Broadcast (GameObject g, string method) {
			foreach (Component c in g.components.ToArray ()) {
				if (c is MonoBehaviour b && !b.destroyed && !g.destroyed) {
					Call (b, method, null);
				}
			}
		}

		internal static MethodInfo Find (Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType) {
					foreach (MethodInfo i in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (i.Name == name && i.GetParameters ().Length <= 1) {
							m = i;
						}
					}
				}
				methods[key] = m;
			}
			return m;
		}

		/// <summary>
		/// Calls a message if the script has it; an exception is logged and the frame goes on, as
		/// in Unity. A method returning IEnumerator runs as a coroutine.
		/// </summary>
		internal static void Call (MonoBehaviour b, string method, object arg) {
			MethodInfo m = Find (b.GetType (), method);
			if (m == null) {
				return;
			}
			try {
				object result = m.Invoke (b, m.GetParameters ().Length == 0 ? null : new object[] { arg });
				if (result is IEnumerator e) {
					Run (b, method, e);
				}
			} catch (TargetInvocationException ex) {
				Exception inner = ex.InnerException;
				Debug.Log (inner.GetType ().Name + ": " + inner.Message + " in " + b.GetType ().Name + "." + method + (inner.StackTrace ?? "").Split ('\n')[0]);
			}
		}

		internal static void Run (MonoBehaviour owner, string name, IEnumerator body) {
			Routine r = new Routine { owner = owner, name = name, body = body };
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r) {
			bool more;
			try {
				more = r.body.MoveNext ();
			} catch (Exception ex) {
				Debug.Log (ex.GetType ().Name + ": " + ex.Message + " in coroutine " + r.owner.GetType ().Name + "." + r.name);
				more = false;
			}
			if (!more) {
				routines.Remove (r);
				return;
			}
			r.frame = frame;
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.wake = Time.time + (w == null ? 0 : w.seconds);
		}

		internal static void Activate (GameObject g, bool active) {
			if (!running || g.destroyed || !objects.Contains (g)) {
				return;
			}
			Walk (g, o => {
				if (!o.destroyed) {
					Broadcast (o, active ? "OnEnable" : "OnDisable");
					if (!active) {
						routines.RemoveAll (r => (object)r.owner.gameObject == o);
					}
				}
			});
		}

		/// <summary>
		/// The object and its active children; while a scene is built, every child.
		/// </summary>
		static void Walk (GameObject g, Action<GameObject> action) {
			action (g);
			foreach (Transform child in g.transform.children.ToArray ()) {
				if (child.gameObject.active || !running) {
					Walk (child.gameObject, action);
				}
			}
		}

		static void Remove (Object o) {
			if (o is GameObject g) {
				if (g.transform.parent != null) {
					g.transform.parent.children.Remove (g.transform);
				}
				Kill (g);
			} else if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				routines.RemoveAll (r => (object)r.owner == c);
			}
		}

		static void Kill (GameObject g) {
			g.destroyed = true;
			objects.Remove (g);
			foreach (Component c in g.components) {
				c.destroyed = true;
			}
			routines.RemoveAll (r => (object)r.owner.gameObject == g);
			foreach (Transform child in g.transform.children) {
				Kill (child.gameObject);
			}
		}

		/// <summary>
		/// Moves bodies by their velocity under gravity, drag and constant force; a body with a
		/// solid collider lands on top of a static solid box.
		/// </summary>
		static void Physics () {
			float dt = Time.fixedDeltaTime;
			List<BoxCollider2D> ground = new List<BoxCollider2D> ();
			List<Rigidbody2D> bodies = new List<Rigidbody2D> ();
			foreach (GameObject g in objects) {
				if (!g.activeInHierarchy) {
					continue;
				}
				BoxCollider2D box = g.GetComponent<BoxCollider2D> ();
				Rigidbody2D body = g.GetComponent<Rigidbody2D> ();
				if (body != null) {
					bodies.Add (body);
				} else if (box != null && !box.isTrigger) {
					ground.Add (box);
				}
			}
			foreach (Rigidbody2D body in bodies) {
				Vector2 v = body.velocity;
				v.y -= 9.81f * body.gravityScale * dt;
				ConstantForce2D force = body.GetComponent<ConstantForce2D> ();
				if (force != null) {
					v += force.force * dt;
				}
				v = v * (1f / (1f + body.drag * dt));
				Transform t = body.transform;
				Collider2D solid = body.GetComponent<Collider2D> ();
				float bottom = solid == null ? 0 : solid.bounds.min.y;
				t.position = t.position + (Vector3)(v * dt);
				Vector3 angles = t.eulerAngles;
				angles.z += body.angularVelocity * dt;
				t.eulerAngles = angles;
				if (solid != null && !solid.isTrigger && v.y <= 0) {
					Bounds b = solid.bounds;
					foreach (BoxCollider2D box in ground) {
						Bounds top = box.bounds;
						if (b.max.x > top.min.x && b.min.x < top.max.x && bottom >= top.max.y - 0.01f && b.min.y < top.max.y) {
							t.position = t.position + new Vector3 (0, top.max.y - b.min.y, 0);
							v.y = 0;
						}
					}
				}
				body.velocity = v;
			}
		}

		/// <summary>
		/// Copies the whole hierarchy with its components' field values; references that pointed
		/// inside the original point to the copies. The copy is active and named NAME(Clone).
		/// </summary>
		internal static GameObject Clone (GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CloneTree (original, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields (pair.Key, pair.Value, map);
				}
			}
			copy.name = original.name + "(Clone)";
			copy.active = true;
			if (running) {
				Walk (copy, o => Broadcast (o, "OnEnable"));
			}
			return copy;
		}

		static GameObject CloneTree (GameObject o, Dictionary<Object, Object> map) {
			GameObject g = new GameObject (o.name) { tag = o.tag, active = o.active };
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.eulerAngles = o.transform.eulerAngles;
			g.transform.localScale = o.transform.localScale;
			foreach (Component c in o.components) {
				if (!(c is Transform)) {
					Component n = (Component)Activator.CreateInstance (c.GetType ());
					n.gameObject = g;
					g.components.Add (n);
					map[c] = n;
				}
			}
			foreach (Transform child in o.transform.children) {
				GameObject c = CloneTree (child.gameObject, map);
				c.transform.parentTransform = g.transform;
				g.transform.children.Add (c.transform);
			}
			return g;
		}

		/// <summary>
		/// Scripts keep their public fields, engine components all their state; collections other
		/// than arrays start fresh, as new objects' do.
		/// </summary>
		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map) {
			bool engine = from.GetType ().Namespace == "UnityEngine";
			for (Type t = from.GetType (); t != typeof (Component) && t != typeof (MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (from);
					if ((engine || f.IsPublic) && (v is Array || !(v is ICollection))) {
						f.SetValue (to, Remap (v, map));
					}
				}
			}
		}

		static object Remap (object v, Dictionary<Object, Object> map) {
			Object o = v as Object;
			if ((object)o != null && map.ContainsKey (o)) {
				return map[o];
			}
			if (v is Array a) {
				Array c = (Array)a.Clone ();
				for (int i = 0; i < c.Length; i++) {
					c.SetValue (Remap (a.GetValue (i), map), i);
				}
				return c;
			}
			return v;
		}
	}
}
