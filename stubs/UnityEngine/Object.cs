// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and
// MonoBehaviour, with Instantiate, Destroy, activation and coroutines by name.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// A destroyed object compares equal to null, as in Unity.
		/// </summary>
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object o) {
			return base.Equals (o);
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		public static GameObject Instantiate (GameObject original) {
			return Player.Clone (original);
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (Object o) {
			Player.doomed.Add (o);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Player.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : class {
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) {
					return t;
				}
			}
			return null;
		}

		public void SetActive (bool value) {
			if (active == value) {
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) {
				Player.Activate (this, value);
			}
		}

		/// <summary>
		/// Calls the method on every script of this object; a method that returns IEnumerator
		/// runs as a coroutine, as animation events do.
		/// </summary>
		public void SendMessage (string method, object arg = null) {
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour b && !b.destroyed) {
					Player.Call (b, method, arg);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public new string name { get { return gameObject.name; } }

		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}
	}

	/// <summary>
	/// World position of a child follows its parent; parents' rotation and scale are ignored.
	/// </summary>
	public class Transform : Component {
		internal Vector3 localPosition;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		Vector3 angles;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Read back in 0..360, as Unity does.
		/// </summary>
		public Vector3 eulerAngles {
			get { return new Vector3 (Repeat (angles.x), Repeat (angles.y), Repeat (angles.z)); }
			set { angles = value; }
		}

		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = eulerAngles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int i) {
			return children[i];
		}

		static float Repeat (float a) {
			a %= 360;
			return a < 0 ? a + 360 : a;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine (string method) {
			MethodInfo m = Player.Find (GetType (), method);
			Player.Run (this, method, (IEnumerator)m.Invoke (this, null));
		}

		public void StopCoroutine (string method) {
			Player.routines.RemoveAll (r => r.owner == (object)this && r.name == method);
		}

		public void StopAllCoroutines () {
			Player.routines.RemoveAll (r => r.owner == (object)this);
		}
	}
}
