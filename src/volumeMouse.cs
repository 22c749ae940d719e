/*
 * Lets the mouse drag this object horizontally: a left press while the cursor is over it starts a
 * drag, a release anywhere ends it, and while dragging its x follows the cursor as a fraction of
 * screen width.
 */
using System;
using UnityEngine;

[Serializable]
public class volumeMouse : MonoBehaviour
{
	private bool over;

	private bool draggingVolume;

	public virtual void OnMouseEnter()
	{
		over = true;
	}

	public virtual void OnMouseExit()
	{
		over = false;
	}

	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0) && over)
		{
			draggingVolume = true;
		}
		if (Input.GetMouseButtonUp(0))
		{
			draggingVolume = false;
		}
		if (draggingVolume)
		{
			float mouseX = Input.mousePosition.x / Screen.width;
			Vector3 pos = transform.position;
			pos.x = mouseX;
			transform.position = pos;
			// Clamped to 0.3875–0.6125, so a cursor at 20% of the screen width leaves x at 0.3875.
			if (Input.mousePosition.x / Screen.width < 0.3875f)
			{
				pos = transform.position;
				pos.x = 0.3875f;
				transform.position = pos;
			}
			if (Input.mousePosition.x / Screen.width > 0.6125f)
			{
				pos = transform.position;
				pos.x = 0.6125f;
				transform.position = pos;
			}
		}
	}

	public virtual void Main()
	{
	}
}
