/*
 * One pause-menu button whose flags choose which message it sends upward (resumeGame, loadMenu,
 * quitGame) when the left button is released over it; the texture darkens while pressed over it.
 */
using UnityEngine;
using System;

[Serializable]
public class pauseButtons : MonoBehaviour {

	public bool isResume;
	public bool isMenu;
	public bool isQuit;

	private bool over;

	public pauseButtons() {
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
			// Any release restores the normal shade, even one away from this button. If several
			// flags are set, each matching message is sent in this order.
			GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			if (over) {
				if (isResume) {
					SendMessageUpwards("resumeGame", SendMessageOptions.DontRequireReceiver);
				}
				if (isMenu) {
					SendMessageUpwards("loadMenu", SendMessageOptions.DontRequireReceiver);
				}
				if (isQuit) {
					SendMessageUpwards("quitGame", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public virtual void Main() {
	}
}
