// Helpers for the scene builders: objects, components and prefabs as a designer would set them.
using UnityEngine;

public static class Make {
	/// <summary>
	/// The position is set after parenting, as the parent's position plus the offset. For example,
	/// Score at (0, 4, 9) under a camera at (0, 0, -10) ends at world (0, 4, -1). Without a parent,
	/// the offset is taken from the origin.
	/// </summary>
	public static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject (name);
		if (parent != null) {
			g.transform.parent = parent.transform;
		}
		g.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + new Vector3 (x, y, z);
		return g;
	}

	public static T Add<T> (this GameObject g) where T : Component, new () {
		return g.AddComponent<T> ();
	}

	/// <summary>
	/// Off returns the object so that it can end a chain inside a field assignment.
	/// </summary>
	public static GameObject Off (this GameObject g) {
		g.SetActive (false);
		return g;
	}

	public static GameObject Tag (this GameObject g, string tag) {
		g.tag = tag;
		return g;
	}

	/// <summary>
	/// Builders finish setting up an object, including its children, before this call and then keep
	/// the result as the template.
	/// </summary>
	public static GameObject Prefab (GameObject g) {
		return Player.Prefab (g);
	}

	public static TextMesh Text (string name, GameObject parent, float x, float y, string text = "") {
		TextMesh t = Obj (name, parent, x, y).Add<TextMesh> ();
		t.text = text;
		return t;
	}

	public static BoxCollider2D Box (this GameObject g, float w = 1, float h = 1, bool trigger = false) {
		BoxCollider2D b = g.Add<BoxCollider2D> ();
		b.size = new Vector2 (w, h);
		b.isTrigger = trigger;
		return b;
	}

	public static Rigidbody2D Body (this GameObject g, float gravity = 0, float drag = 0) {
		Rigidbody2D b = g.Add<Rigidbody2D> ();
		b.gravityScale = gravity;
		b.drag = drag;
		return b;
	}

	/// <summary>
	/// A blank sprite is enough here; only the size from w and h is set.
	/// </summary>
	public static SpriteRenderer Sprite (this GameObject g, float w = 1, float h = 1) {
		SpriteRenderer r = g.Add<SpriteRenderer> ();
		r.sprite = new Sprite ();
		r.size = new Vector2 (w, h);
		return r;
	}

	public static AudioSource Sound (string name, GameObject parent) {
		return Obj (name, parent).Add<AudioSource> ();
	}

	/// <summary>
	/// A particle that flies off and removes itself, as the buttons' and effects' bursts do.
	/// </summary>
	public static GameObject Particle (string name, float life) {
		// The particle falls under gravity scale 1 and its AutoDestroy timer is set to life.
		// Callers can override the gravity afterwards, as the boat wave does.
		GameObject p = Obj (name);
		p.Sprite (0.2f, 0.2f);
		p.Body (1);
		p.Add<AutoDestroy> ().timer = life;
		return Prefab (p);
	}

	public static Color Rgb (float r, float g, float b) {
		return new Color (r, g, b, 1);
	}
}
