/*
 * Relays mouse interaction on a power icon to its parent objects. Hover changes and clicks report
 * id through checkPowerInfo. A press while hovered first sends takePower. A release while hovered
 * sends removePower with the object's name instead of id.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class powerSelect : MonoBehaviour
{
	public int id;

	private bool over;

	public virtual void OnMouseEnter()
	{
		over = true;
		SendMessageUpwards("checkPowerInfo", id, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void OnMouseExit()
	{
		over = false;
		SendMessageUpwards("checkPowerInfo", id, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void OnMouseDown()
	{
		SendMessageUpwards("checkPowerInfo", id, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update()
	{
		// The over flag limits this to the hovered icon, because Input.GetMouseButtonDown fires
		// for clicks anywhere.
		if (Input.GetMouseButtonDown(0) && over)
		{
			SendMessageUpwards("takePower", id, SendMessageOptions.DontRequireReceiver);
			SendMessageUpwards("checkPowerInfo", id, SendMessageOptions.DontRequireReceiver);
		}
		if (Input.GetMouseButtonUp(0) && over)
		{
			SendMessageUpwards("removePower", gameObject.name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
