/*
 * Drives a dropped pickup. On the server or offline, it is thrown with a random velocity and
 * pulled down by gravity through its CharacterController, and it is removed once no ground lies
 * below it. Touching a Player- or invisible-tagged collider after a half-second delay collects it:
 * offline directly, in a networked game through a server RPC sent to every peer. pickupItem
 * notifies the GUI object of itemId, spawns a GUI animation at the item's screen position and a
 * particle, then destroys the item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]

public class itemPickup : MonoBehaviour {
	
	public int itemId;
	public Texture guiTxtr;
	public GameObject guiAnimation;
	public GameObject takeParticle;
	
	private GameObject cam;
	private bool canPickup;
	private CharacterController controller;
	private Vector3 vel;
	private float goTime;
	
	public IEnumerator Start () {
		
		// Only a server or an offline game simulates motion, throwing the item with x speed from
		// -9 to 9 and y speed from 10 to 17; clients leave controller unset.
		if(!Network.isClient) {
			controller = (CharacterController)GetComponent(typeof(CharacterController));
			vel = new Vector3(Random.Range(-9f, 9f), Random.Range(10f, 17f), 0);
		}
		
		if(transform.name == "itemDeerhead" || transform.name == "itemDeerhead(Clone)" ) {
			Destroy(gameObject);
		}
		
		if(transform.name == "itemLavender" || transform.name == "itemLavender(Clone)" ) {
			Destroy(gameObject);
		}
		
		// Each loop makes physics ignore contacts between this item's collider and every other
		// object carrying that tag.
		for(var i = 0; i < GameObject.FindGameObjectsWithTag("pickup").Length; i++) {
			if(GameObject.FindGameObjectsWithTag("pickup")[i].transform != transform) {
				Physics.IgnoreCollision(GameObject.FindGameObjectsWithTag("pickup")[i].GetComponent<Collider>(), GetComponent<Collider>());
			}
		}
		
		for(var j = 0; j < GameObject.FindGameObjectsWithTag("Player").Length; j++) {
			if(GameObject.FindGameObjectsWithTag("Player")[j].transform != transform) {
				Physics.IgnoreCollision(GameObject.FindGameObjectsWithTag("Player")[j].GetComponent<Collider>(), GetComponent<Collider>());
			}
		}
		
		for(var k = 0; k < GameObject.FindGameObjectsWithTag("invisible").Length; k++) {
			if(GameObject.FindGameObjectsWithTag("invisible")[k].transform != transform) {
				Physics.IgnoreCollision(GameObject.FindGameObjectsWithTag("invisible")[k].GetComponent<Collider>(), GetComponent<Collider>());
			}
		}
		
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		
		// canPickup stays false for half a second, so the item cannot be collected the instant it
		// spawns.
		yield return new WaitForSeconds(0.5f);
		
		canPickup = true;
		
	}
	
	public void Update () {
		
		if(!Network.isClient) {
			// goTime grows by 2 per second, so the horizontal speed eases from vel.x to zero over
			// half a second while vel.y falls by 40 per second. For example, vel.x of 8 gives an x
			// speed of 4 at 0.25 s.
			goTime += Time.deltaTime * 2;
			vel.y -= Time.deltaTime * 40;
			controller.Move(new Vector3(Mathf.Lerp(vel.x, 0, goTime) * Time.deltaTime,vel.y * Time.deltaTime,0));
		}
		
		RaycastHit hit;
		
		// No ground below means the item has fallen off. When networked, only the server removes
		// it, with Network.Destroy, so every peer loses it; offline it is destroyed locally.
		if(Physics.Raycast (transform.position, -transform.up, out hit)){
			   	
		} else {
			if(Network.isServer || Network.isClient) {
				if(Network.isServer) {
					Network.Destroy(gameObject);
				}
			} else {
				Destroy(gameObject);
			}
		}
		
	}
	
	public void OnTriggerEnter(Collider other) {
		
		// && binds tighter than ||, so either tag counts but only while canPickup is true.
		// Clearing canPickup first stops a second trigger from collecting the item twice.
		if(other.tag == "Player" && canPickup || other.tag == "invisible" && canPickup) {
		
		canPickup = false;
			if(Network.isServer || Network.isClient) {
				if(Network.isServer) {
					// The server passes whether the touching object's root NetworkView is its own,
					// and networkPickup decides on that flag on each peer.
					GetComponent<NetworkView>().RPC("networkPickup", RPCMode.All, other.transform.root.GetComponent<NetworkView>().isMine);
				}
			} else {
				pickupItem();
			}
		
		}
		
		if(other.tag == "Enemy" || other.tag == "Friendly") {
			Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
		}
		
	}
	
	[RPC]
	public void networkHit(int amount) {
	}
	
	[RPC]
	public void networkPickup(bool mine) {
		// When mine is true, the server runs the full pickup; when it is false, clients do. Every
		// other peer just destroys its copy.
		if(mine && Network.isServer || !mine && Network.isClient) {
			pickupItem();
		} else {
			Destroy(gameObject);
		}
		
	}
	
	public void pickupItem() {
		
		GameObject guiObj = GameObject.Find("GUI");
		guiObj.BroadcastMessage("checkForExisting", itemId, SendMessageOptions.DontRequireReceiver);
		
		// Divides the pixel position by the screen size, so pixel (480, 270) on a 960×540 screen
		// becomes (0.5, 0.5), the fractional space that the GUI animation is placed in.
		Vector3 guiPos = cam.GetComponent<Camera>().WorldToScreenPoint(transform.position);
		guiPos.x /= Screen.width;
		guiPos.y /= Screen.height;
		guiPos.z = 0;
		
		GameObject tempGui = Instantiate(guiAnimation, guiPos, Quaternion.Euler(0, 0, 0)) as GameObject;
		
		tempGui.transform.GetComponent<GUITexture>().texture = guiTxtr;
		
		Instantiate(takeParticle, transform.position, Quaternion.Euler(0, 0, 0));
		
		Destroy(gameObject);
		
	}
	
	public void alreadyUsed() {
		Destroy(gameObject);
	}
	
	public IEnumerator dropVelocity() {
		// After one coroutine step, resets vel to (9, 9, 0), which Update applies only on a server
		// or offline.
		yield return typeof(WaitForEndOfFrame);
		vel = new Vector3(9, 9, 0);
	}
	
}
