/*
 * Works as a back button: darkens while pressed over it, and sends backToMenu upward when the left
 * button is released over it.
 */
using UnityEngine;
using System;

[Serializable]
public class optionsBackMouse : MonoBehaviour {

	private bool over;

	public optionsBackMouse() {
	}

	public virtual void OnMouseEnter() {
		over = true;
	}

	public virtual void OnMouseExit() {
		over = false;
	}

	public virtual void Update() {
		if (Input.GetMouseButtonDown(0) && over) {
			GetComponent<GUITexture>().color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
		}
		if (Input.GetMouseButtonUp(0)) {
			// Only the pressed shade is reset, so a release leaves any other tint on this texture
			// as it is.
			if (GetComponent<GUITexture>().color == new Color(0.25f, 0.25f, 0.25f, 0.5f)) {
				GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			}
			if (over) {
				SendMessageUpwards("backToMenu", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void Main() {
	}
}
