/*
 * Reports hover, press and release on an item slot to parent receivers by the slot object's name.
 */
using UnityEngine;

[System.Serializable]
public class itemSelect : MonoBehaviour
{
	private bool over;

	public virtual void OnMouseEnter() {
		over = true;
		SendMessageUpwards("checkForInfo", gameObject.name, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void OnMouseExit() {
		over = false;
	}

	public virtual void OnMouseDown() {
		SendMessageUpwards("checkForInfo", gameObject.name, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update() {
		// A press over the slot sends selectedItem before checkForInfo.
		if (Input.GetMouseButtonDown(0) && over) {
			SendMessageUpwards("selectedItem", gameObject.name, SendMessageOptions.DontRequireReceiver);
			SendMessageUpwards("checkForInfo", gameObject.name, SendMessageOptions.DontRequireReceiver);
		}

		// Fires on whichever slot is hovered at release, which need not be the one that was
		// pressed.
		if (Input.GetMouseButtonUp(0) && over) {
			SendMessageUpwards("droppedItem", gameObject.name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
