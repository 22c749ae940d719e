/*
 * Forwards any Player- or invisible-tagged collider that enters this trigger to ancestors as
 * newTarget, optionally disabling collision between it and the parent first.
 */
using UnityEngine;

[System.Serializable]
public class bossAggro : MonoBehaviour {
	public bool ignorePhysics;

	public void OnTriggerEnter( Collider other  ){
		if(other.tag == "Player" || other.tag == "invisible") {
			if(ignorePhysics) {
				Physics.IgnoreCollision(transform.parent.GetComponent<Collider>(), other.GetComponent<Collider>());
			}
			SendMessageUpwards("newTarget", other.gameObject);
		}
	}

	public void Main (){}
}
