/*
 * Each frame, moves the assigned object to this object's x and to its y plus yOffset, keeping the
 * assigned object's own z.
 */
using UnityEngine;

[System.Serializable]

public class platformFollow : MonoBehaviour {
	
	public GameObject @object;
	public float yOffset;
	
	public void Update () {
		
		Vector3 pos = @object.transform.position;
		pos.x = transform.position.x;
		@object.transform.position = pos;
		pos = @object.transform.position;
		pos.y = transform.position.y + yOffset;
		@object.transform.position = pos;
		
	}
	
}
