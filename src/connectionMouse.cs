/*
 * When the mouse button is released over this object, it sends one message to the manager for each
 * flag that is set: isHost sends gotStart, isClient sends gotCheck and isStart sends gotLoadGame.
 */
using System;
using UnityEngine;

[System.Serializable]
public class connectionMouse : MonoBehaviour
{
	public bool isHost;

	public bool isClient;

	public bool isStart;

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
			// The flags are checked separately, so if several are set, one click sends several
			// messages.
			if (isHost)
			{
				manager.SendMessage("gotStart", SendMessageOptions.DontRequireReceiver);
			}

			if (isClient)
			{
				manager.SendMessage("gotCheck", SendMessageOptions.DontRequireReceiver);
			}

			if (isStart)
			{
				manager.SendMessage("gotLoadGame", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
