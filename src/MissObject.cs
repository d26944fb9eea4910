/*
 * Holds a single public TextMesh reference and has no behaviour of its own.
 */
using UnityEngine;

public class MissObject : MonoBehaviour {

    public TextMesh text;

}
