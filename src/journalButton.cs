/*
 * Swaps the inventory for the journal when clicked, but only while time is stopped.
 */
using UnityEngine;

[System.Serializable]
public class journalButton : MonoBehaviour
{
	public GameObject journal;

	private bool over;

	public virtual void OnMouseEnter() {
		over = true;
	}

	public virtual void OnMouseDown() {
		// Any other timeScale makes the click do nothing.
		if (Time.timeScale == 0) {
			SendMessageUpwards("turnOffInventory", false, SendMessageOptions.DontRequireReceiver);
			journal.SendMessage("turnOnJournal", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void OnMouseExit() {
		over = false;
	}
}
