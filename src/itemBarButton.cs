using UnityEngine;

/// <summary>
/// The button that brings the hidden item bar back on touch screens. The bar shows it with
/// showButton once it has slid away, and a press sends buttonPressed to the bar.
/// </summary>
[System.Serializable]
public class itemBarButton : MonoBehaviour {

	public GameObject itemBar;

	public virtual void Start() {
		GetComponent<GUITexture>().enabled = false;
	}

	public virtual void showButton() {
		GetComponent<GUITexture>().enabled = true;
	}

	public virtual void OnMouseDown() {
		GetComponent<GUITexture>().enabled = false;
		itemBar.SendMessage("buttonPressed", SendMessageOptions.DontRequireReceiver);
	}
}
