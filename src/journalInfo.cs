/*
 * Hovering sends this object's GUIText text upward as updateJournalInfo.
 */
using UnityEngine;

[System.Serializable]
public class journalInfo : MonoBehaviour
{
	public virtual void OnMouseEnter() {
		SendMessageUpwards("updateJournalInfo", GetComponent<GUIText>().text, SendMessageOptions.DontRequireReceiver);
	}
}
