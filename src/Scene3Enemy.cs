/*
 * Base class for enemies tracked by Scene3Enemies. It holds column, spawn and score settings and
 * defines Die, Vunerable and Attack as virtual hooks that here only log a message.
 */
using UnityEngine;

public class Scene3Enemy : MonoBehaviour
{
    public int xIndex;
    protected bool alive = true;
    public bool vunerable;
    protected bool attack;
    public GameObject colorParent;
    public bool attackable;
    public bool fullWidth;
    public float adjustDistance;
    public int score;

    public virtual void Die(int delta)
    {
        Debug.Log("Die is not implemented");
    }

    public virtual void Vunerable()
    {
        Debug.Log("Vunerable is not implemented");
    }

    public virtual void Attack(Vector3 to)
    {
        Debug.Log("Attack is not implemented");
    }
}
