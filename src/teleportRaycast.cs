/*
 * Keeps this object 100 units above its parent and 10 units ahead in the direction the parent
 * faces; teleport casts a ray straight down from there and moves the parent onto the surface it
 * hits.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class teleportRaycast : MonoBehaviour
{
	public GameObject teleportParticle;
	private RaycastHit hit;
	private RaycastHit hit2;
	private GameObject target;
	
	public virtual void  Start (){
		target = (GameObject)transform.parent.gameObject;
	}
	
	public virtual void  Update (){
		// A negative x scale means the parent faces left, so the offset flips to -10.
		if(target.transform.localScale.x > 0){
			transform.position = target.transform.position + new Vector3 (10, 100, 0);
		}else{
			transform.position = target.transform.position + new Vector3 (-10, 100, 0);
		}
	}


	[RPC]
	public virtual IEnumerator  teleport (){
			// In a networked session, copies not owned locally hide the parent during the move and
			// show it again after 0.25 seconds.
			if (Network.isServer || Network.isClient) {

						if (!GetComponent<NetworkView>().isMine) {
								transform.parent.GetComponent<Renderer>().enabled = false;
						}
		
				}
			if(Physics.Raycast (transform.position, -transform.up, out hit)){
				if(hit.transform.tag != "spikes"){
					target.transform.position = hit.point + new Vector3 (0, 1.5f, 0);
					GameObject teleparticle = (GameObject)Instantiate(teleportParticle, target.transform.position, Quaternion.Euler(0,0,0));
					teleparticle.transform.parent = target.transform;
					teleparticle.transform.localPosition = Vector3.zero;
				}else{
					// A spikes hit shifts the target 3 right and 4 up from the hit point and runs
					// teleport again.
					target.transform.position = hit.point + new Vector3 (3, 4, 0);
					redoTeleport();
				}
			}
			if (Network.isServer || Network.isClient) {
				yield return new WaitForSeconds (0.25f);
				transform.parent.GetComponent<Renderer>().enabled = true;

			} 
	}

	public virtual void  redoTeleport (){
		StartCoroutine (teleport ());
	}
}
