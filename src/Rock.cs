/*
 * An enemy that falls in with a random sprite, switches to gravity near the camera, and is
 * vulnerable only while above the panda and close in view.
 */
using UnityEngine;

public class Rock : Enemy {

    public SpriteRenderer render;
    public Sprite[] sprites;
    Rigidbody2D body;
    bool drop;

    public override void Die()
    {
        // Knocks the rock up and sideways, with the side chosen by rightSide.
        body.velocity = new Vector2(rightSide ? 10 : -10, 5);
    }

    // Use this for initialization
    void Start () {
        render.sprite = sprites[Random.Range(0, sprites.Length)];
        body = GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(0, -2);
	}
	
	// Update is called once per frame
	void Update () {
        // drop latches true, so the switch to gravity 0.4 happens once, when the rock comes within
        // 6 units above the main camera.
        if(!drop)
            if (transform.position.y - Camera.main.transform.position.y <= 6)
            {
                drop = true;
                body.velocity = Vector2.zero;
                body.gravityScale = 0.4F;
            }

        Vector3 dis = transform.position - enemies.camAnimator.transform.position;

        // Destroyed when more than 4 units to either side of, or more than 6 units below, the
        // camera animator's position.
        if(Mathf.Abs(dis.x) > 4 || dis.y < -6)
            Destroy(gameObject);

        if (transform.position.y > enemies.panda.transform.position.y && dis.y < 4)
        {
            vunerable = true;
        } else
        {
            vunerable = false;
        }
	}
}
