// Stand-in for the Unity engine's built-in components: camera, 2D physics bodies and colliders,
// animator, audio, text and sprites. Nothing is drawn or heard; the state is kept for the host.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Screen {
		public const int width = 480;
		public const int height = 800;
	}

	/// <summary>
	/// Orthographic: converts between screen, viewport and world points.
	/// </summary>
	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (GameObject g in Player.objects) {
					Camera c = g.GetComponent<Camera> ();
					if (c != null && g.activeInHierarchy) {
						return c;
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToViewportPoint (Vector3 p) {
			return new Vector3 (p.x / Screen.width, p.y / Screen.height, p.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Vector3 v = ScreenToViewportPoint (p);
			Vector3 c = transform.position;
			float h = orthographicSize * 2;
			return new Vector3 (c.x + (v.x - 0.5f) * h * Screen.width / Screen.height, c.y + (v.y - 0.5f) * h, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 c = transform.position;
			float h = orthographicSize * 2;
			return new Vector3 (((p.x - c.x) / (h * Screen.width / Screen.height) + 0.5f) * Screen.width, ((p.y - c.y) / h + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	/// <summary>
	/// Mass 1: a force changes the velocity by force times the fixed time step.
	/// </summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public float drag;
		public float angularVelocity;

		public void AddForce (Vector2 force) {
			velocity += force * Time.fixedDeltaTime;
		}

		public void AddTorque (float torque) {
			angularVelocity += torque * Time.fixedDeltaTime;
		}
	}

	public class ConstantForce2D : Component {
		public Vector2 force;
	}

	public class Collider2D : Component {
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds (transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);

		public override Bounds bounds {
			get { return new Bounds (transform.position, new Vector3 (size.x * transform.localScale.x, size.y * transform.localScale.y, 0)); }
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		public override Bounds bounds {
			get { return new Bounds (transform.position, new Vector3 (radius * 2 * transform.localScale.x, radius * 2 * transform.localScale.y, 0)); }
		}
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	/// <summary>
	/// Records triggers, bools and speed; no clips play, so animation events come from the host.
	/// </summary>
	public class Animator : Component {
		public float speed = 1;
		public List<string> triggers = new List<string> ();
		public Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public bool stopped;

		public void SetTrigger (string name) {
			triggers.Add (name);
		}

		public void SetBool (string name, bool value) {
			bools[name] = value;
		}

		public void Stop () {
			stopped = true;
		}
	}

	public class AudioSource : Component {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Sprite {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
		public Vector2 size = new Vector2 (1, 1);

		public Bounds bounds {
			get { return new Bounds (transform.position, new Vector3 (size.x * transform.localScale.x, size.y * transform.localScale.y, 0)); }
		}
	}
}
