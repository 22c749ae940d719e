/*
 * Makes a damage zone that sends 1 damage to overlapping "Player"/"invisible" objects and a
 * 1-point hit to "Enemy"/"Friendly" ones, spawning blood midway between them. A collider named
 * "wolverine-boss(Clone)" gets thornsHit 8 and a push away instead. Every hit sets canHurt false
 * and zeroes counter, and Update restores canHurt once counter passes 0.5 s.
 */
using UnityEngine;

[System.Serializable]
public class hurtTrigger : MonoBehaviour {
	
	public GameObject blood;
	
	private float counter;
	private bool canHurt = true;
	
	private GameObject cam;



public virtual void Update () {
	// The camera is looked up every frame, so cam follows whatever object currently has that path.
	cam = GameObject.Find ("001 - Camera/Gameplay Camera");
	
	counter += Time.deltaTime;
	if (counter > 0.5f) {
		counter = 0;
		canHurt = true;
	}
}
	
	public virtual void  OnTriggerStay ( Collider other  ){
		Vector3 bloodpos;
		
		// canHurt is one flag for all colliders, so when two targets overlap in the same frame,
		// only the first one handled is hit.
		if ((other.tag == "Player" && canHurt == true) || (other.tag == "invisible" && canHurt == true)){
		other.BroadcastMessage ("OnDamage", 1, SendMessageOptions.DontRequireReceiver);
		cam.BroadcastMessage ("startShaking", 0.33f, SendMessageOptions.DontRequireReceiver);
		
		//if is a child of another object, use that objects position
		if (transform.parent != null) {
			// Blood spawns at the midpoint, using the parent's position when there is one. For
			// example, (0,0,0) and (2,0,0) give (1,0,0).
			bloodpos = (transform.parent.transform.position + other.transform.position) / 2;
		} else {
			bloodpos = (transform.position + other.transform.position) / 2;
		}
		
		if (blood != null) {
			Instantiate (blood, bloodpos, Quaternion.Euler (0, 0, 0));
		}
		
		canHurt = false;
			counter = 0;
		}

		// In a network game the server sends thornsHit to all peers by RPC, a client sends
		// nothing, and offline play broadcasts it locally.
		if (other.name != "wolverine-boss(Clone)")
		{
			if ((other.tag == "Enemy" && canHurt == true) || (other.tag == "Friendly" && canHurt == true))
			{
				other.BroadcastMessage ("gotHit", 1, SendMessageOptions.DontRequireReceiver);
				
				//if is a child of another object, use that object's position
				if (transform.parent != null) {
					bloodpos = (transform.parent.transform.position + other.transform.position) / 2;
				} else {
					bloodpos = (transform.position + other.transform.position) / 2;
				}
		
				if (blood != null) {
					Instantiate (blood, bloodpos, Quaternion.Euler (0, 0, 0));
				}
				
				canHurt = false;
				counter = 0;
			}
		}
		else if (canHurt == true) {
			//thorns boss collider
			if (Network.isServer) {
				//knockback stuff
			other.GetComponent<NetworkView>().RPC("thornsHit",RPCMode.All, 8);
				
			} else if (Network.isClient == false) {
				//knockback stuff
			other.BroadcastMessage ("thornsHit", 8, SendMessageOptions.DontRequireReceiver);
			}
			if (transform.parent != null) {
				bloodpos = (transform.parent.transform.position + other.transform.position) / 2;
			} else {
				bloodpos = (transform.position + other.transform.position) / 2;
			}
				
			if (blood != null) {
				Instantiate (blood, bloodpos, Quaternion.Euler (0, 0, 0));
			}
			
			// A target left of the trigger's x is pushed left, otherwise right.
			if (other.transform.position.x < transform.position.x) {
				other.SendMessage ("knockbackLeft", SendMessageOptions.DontRequireReceiver);
			} else {
				other.SendMessage ("knockbackRight", SendMessageOptions.DontRequireReceiver);
			}
			
			canHurt = false;
			counter = 0;
		}
	}
}
