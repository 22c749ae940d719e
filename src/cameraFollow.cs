/*
 * Each frame, copies the gameplay camera's x and y onto this object and leaves its z unchanged; if
 * Start finds no camera, nothing moves.
 */
using UnityEngine;

[System.Serializable]

public class cameraFollow : MonoBehaviour {
	
	private GameObject cam;
	
	public void Start () {
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
	}
	
	public void Update () {
		if(cam != null) {
			Vector3 pos = transform.position;
			pos.x = cam.transform.position.x;
			transform.position = pos;
			pos = transform.position;
			pos.y = cam.transform.position.y;
			transform.position = pos;
		}
	}
}
