/*
 * Starts the object at a random yaw from 0 to 179 degrees, then spins it about y at 180 degrees
 * per second.
 */
using UnityEngine;

[System.Serializable]

public class itemSpinner : MonoBehaviour {
	
	public void Start () {
		int randY = Random.Range(0, 180);
		Vector3 angles = transform.eulerAngles;
		angles.y = randY;
		transform.eulerAngles = angles;
	}
	
	public void Update () {
		Vector3 angles = transform.eulerAngles;
		angles.y += Time.deltaTime * 180;
		transform.eulerAngles = angles;
	}
	
}
