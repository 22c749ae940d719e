/*
 * Hides the cursor once the mousex axis has read zero for over three seconds and shows it again on
 * the next nonzero reading; the object is kept across scene loads, so this holds in every scene.
 */
using UnityEngine;
using System;

[Serializable]
public class mouseManager : MonoBehaviour {

	private bool mouseOn;
	private float mouseCounter;

	public mouseManager() {
		mouseOn = true;
	}

	public virtual void Awake() {
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}

	public virtual void Update() {
		if (mouseOn) {
			mouseCounter += Time.deltaTime;
			if (mouseCounter > 3f) {
				Cursor.visible = false;
				mouseOn = false;
			}
		}
		if (Input.GetAxis("mousex") < 0 || Input.GetAxis("mousex") > 0) {
			if (!mouseOn) {
				mouseOn = true;
				Cursor.visible = true;
			}
			mouseCounter = 0;
		}
	}

	public virtual void Main() {
	}
}
