/*
 * Tracks whether the pointer is over this object and, when the left button is released while it
 * is, sends mouseDrop to this object and its parents.
 */
using UnityEngine;
using System;

[Serializable]
public class multiplayerDrop : MonoBehaviour {

	private bool over;

	public multiplayerDrop() {
	}

	public virtual void OnMouseEnter() {
		over = true;
	}

	public virtual void OnMouseExit() {
		over = false;
	}

	public virtual void Update() {
		if (Input.GetMouseButtonUp(0) && over) {
			SendMessageUpwards("mouseDrop", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main() {
	}
}
