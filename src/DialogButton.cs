/*
 * Dims the sprite while pressed and restores it on release, then forwards eventId to
 * MainDialog.ButtonEvent on release.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour {

	public int eventId;
	public MainDialog dialog;
	public SpriteRenderer render;
	private Color oldColor;

	// Use this for initialization
	void Start () {
		if(render != null)
		{
			oldColor = render.color;
		}
	}

	void OnMouseDown()
	{
		if(render != null)
		{
			// Multiplying a Color by 0.5 halves all four channels, alpha included.
			render.color = oldColor * 0.5f;
		}
	}

	void OnMouseUp()
	{
		if(render != null)
		{
			render.color = oldColor;
		}

		dialog.ButtonEvent(eventId);
	}
}
