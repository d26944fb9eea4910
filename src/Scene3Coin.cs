/*
 * Removes a coin from the scene once it is collected.
 */
using UnityEngine;

public class Scene3Coin : MonoBehaviour
{
    public Animator anim;
    public GameObject shadow;
    public void Collect()
    {
        Destroy(gameObject);
    }
}
