/*
 * An enemy that runs the base death handling, then spawns its death animation at pos.
 */
using UnityEngine;

public class Wolf : Enemy {

    public GameObject deathAnimation;

    void PlayAudio()
    {
        GetComponent<AudioSource>().Play();
    }

    public override void Die()
    {
        base.Die();
        GameObject o = Instantiate(deathAnimation);
        // Only position is set; rotation comes from the prefab.
        o.transform.position = pos.position;
    }
}
