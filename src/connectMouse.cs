/*
 * When the mouse button is released while the pointer is over this object, it sends the object's
 * name to the manager's connectSlot handler.
 */
using System;
using UnityEngine;

[System.Serializable]
public class connectMouse : MonoBehaviour
{
	public GameObject manager;

	private bool over;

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
		if (Input.GetMouseButtonUp(0) && over)
		{
			manager.SendMessage("connectSlot", gameObject.name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
