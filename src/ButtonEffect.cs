/*
 * Plays the Animator start trigger and sprays effectNumber copies of a prefab from random points
 * inside the box collider, each with a random direction, force, spin and size. It then calls the
 * virtual Active so a subclass can act. touched allows one press per enable cycle and is reset by
 * OnEnable, while enable turns presses off entirely.
 */
using UnityEngine;

public class ButtonEffect : MonoBehaviour {
	public GameObject effect;
	public int effectNumber;
	public float startAngle;
	public float endAngle;
	public float fromForce;
	public float toForce;

	private Bounds bounds;
	public float scaleMultiplier = 1;

	protected bool touched;

	public bool enable = true;

	// Use this for initialization
	void Start () {
		touched = false;
		// The collider bounds are captured once, at Start.
		bounds = GetComponent<BoxCollider2D>().bounds;
	}

	void OnEnable(){
		touched = false;
	}

	void OnMouseDown()
	{
		if(!enable || touched)
		{
			return;
		}

		touched = true;

		ShowEffect();
		Active();
	}

	public virtual void Active(){

	}

	private void ShowEffect()
	{
		GetComponent<Animator>().SetTrigger("start");

		for( int i = 0; i < effectNumber; i++)
		{
			GameObject eff = Instantiate(effect) as GameObject;

			Vector3 pos = eff.transform.position;
			pos.x = Random.Range( bounds.min.x, bounds.max.x);
			pos.y = Random.Range( bounds.min.y, bounds.max.y);
			eff.transform.position = pos;

			float angle = Random.Range(startAngle, endAngle) / 180 * Mathf.PI;
			Vector2 v2 = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));

			eff.GetComponent<Rigidbody2D>().AddForce(v2 * Random.Range(fromForce, toForce));


			Vector3 curAngle = eff.transform.eulerAngles;
			curAngle.z = Random.Range(0,360);
			eff.transform.eulerAngles = curAngle;

			float size = Random.Range(0.3f, 1);
			Vector3 scale = eff.transform.localScale;
			scale.x = size * scaleMultiplier;
			scale.y = size * scaleMultiplier;

			eff.transform.localScale = scale;

			// Smaller particles float up harder: size 0.3 gives a gravityScale of -0.5, and size 1
			// gives -0.15.
			eff.GetComponent<Rigidbody2D>().gravityScale = -(1 - size + 0.3f)/2;
		}
	}
}
