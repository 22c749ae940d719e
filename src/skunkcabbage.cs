/*
 * Broadcasts scaredAway to any collider entering its trigger and to that object's children.
 */
using UnityEngine;

[System.Serializable]

public class skunkcabbage : MonoBehaviour {
	
	public void Start () {
	}
	
	public void Update () {
	}
	
	public void OnTriggerEnter(Collider other) {
		other.BroadcastMessage("scaredAway", SendMessageOptions.DontRequireReceiver);
	}
	
}
