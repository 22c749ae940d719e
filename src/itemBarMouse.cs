/*
 * Hovering an item bar slot sends switchAssign upward with the slot's name.
 */
using UnityEngine;

[System.Serializable]
public class itemBarMouse : MonoBehaviour
{
	private bool over;

	public virtual void OnMouseEnter() {
		over = true;
		SendMessageUpwards("switchAssign", gameObject.name, SendMessageOptions.DontRequireReceiver);
	}
}
