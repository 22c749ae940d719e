/*
 * Reports mouse interaction with this collider by message to itself and its parents, passing its
 * own object name. Hovering or clicking asks checkForInfo, pressing the left button while hovered
 * sends takeAssign then checkForInfo, and releasing over it sends setAssign.
 */
using UnityEngine;
[System.Serializable]
public class assign : MonoBehaviour {

	bool over = false;
	
	public virtual void OnMouseEnter () {
		over = true;
		SendMessageUpwards("checkForInfo", gameObject.name, SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void OnMouseExit () {
		over = false;
	}
	
	public virtual void OnMouseDown () {
		SendMessageUpwards("checkForInfo", gameObject.name, SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(Input.GetMouseButtonDown(0) && over){
			SendMessageUpwards("takeAssign", gameObject.name, SendMessageOptions.DontRequireReceiver);
			SendMessageUpwards("checkForInfo", gameObject.name, SendMessageOptions.DontRequireReceiver);
		}
		if(Input.GetMouseButtonUp(0) && over){
			SendMessageUpwards("setAssign", gameObject.name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
