/*
 * Every three seconds, casts a ray along the object's negative up axis. If the ray hits nothing,
 * it destroys this object, or its parent when destroyParent is set.
 */
using UnityEngine;

[System.Serializable]

public class checkForDestroy : MonoBehaviour {
	
	public bool destroyParent;
	private float counter;
	private RaycastHit hit;
	
	public void Update() {
		counter+= Time.deltaTime;
		
		if(counter > 3) {
			counter = 0;
			if(Physics.Raycast (transform.position, -transform.up, out hit)){
		   	
				} else {
				if(destroyParent) {
					Destroy(transform.parent.gameObject);
				} else {
					Destroy(gameObject);
				}
			}
		}
	}
}
