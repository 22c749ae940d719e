/*
 * Forwards clicks on an inventory slot to parent receivers as removePower with the slot object's
 * name, both on press and on a release while hovered.
 */
using UnityEngine;

[System.Serializable]
public class inventoryMouse : MonoBehaviour
{
	private bool over;

	public virtual void OnMouseEnter() {
		over = true;
	}

	public virtual void OnMouseExit() {
		over = false;
	}

	public virtual void OnMouseDown() {
		SendMessageUpwards("removePower", gameObject.name, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update() {
		if (Input.GetMouseButtonUp(0) && over) {
			SendMessageUpwards("removePower", gameObject.name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
