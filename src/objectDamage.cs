/*
 * Deals contact damage from a trigger: at most once per 0.25 s it hits a solid collider tagged
 * Enemy, Player or invisible, sends it damage and a newTarget notice, and can destroy itself with
 * a blood effect. Offline it broadcasts messages directly; networked, only the owning instance
 * sends damage RPCs.
 */
using UnityEngine;

[System.Serializable]
public class objectDamage : MonoBehaviour {

public int damageAmount				= 1;				// How much damage the player should take from the move object

public GameObject bloodAnimation;

public bool destroyOnTouch 			= true;

/// <summary>
/// Starts at the cooldown value, so a hit is allowed once Update has added any time.
/// </summary>
private float counter				= 0.25f;			

public void Start () {
}

public void Update () {
	counter += Time.deltaTime;
}

public void OnTriggerStay (Collider other) {
	
	if(counter > 0.25f){
		// Triggers and the aggroCollider object are skipped, so only solid bodies take damage.
		if(other.name != "aggroCollider" && !other.GetComponent<Collider>().isTrigger){
			if(other.tag == "Enemy" || other.tag == "Player" || other.tag == "invisible"){
				counter = 0;

				// When parented, an object named like the parent is not hit.
				if(transform.parent != null){
					if(other.transform.name != transform.parent.name){
						if(Network.isServer || Network.isClient){
							if(transform.GetComponent<NetworkView>().isMine){
								doNetDamage(other.gameObject);
							}
						}
						else{
							doDamage(other.gameObject);
						}
					}
				}
				else{
					if(Network.isServer || Network.isClient){
						if(transform.GetComponent<NetworkView>().isMine){
							doNetDamage(other.gameObject);
						}
					}
					else{
						doDamage(other.gameObject);
					}
				}
				if(destroyOnTouch && other.tag != "Untagged"){
					
					if(bloodAnimation != null){
						Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0,0,0));
					}
					
					Destroy(transform.gameObject);
				}
			}
		}
	}
}

public void doDamage(GameObject other) {
	
	other.BroadcastMessage("OnDamage", damageAmount, SendMessageOptions.DontRequireReceiver);
	other.BroadcastMessage("enemyHit", damageAmount, SendMessageOptions.DontRequireReceiver);
	// newTarget makes a struck hunter take this damaging object as its target.
	other.BroadcastMessage("newTarget", this.gameObject, SendMessageOptions.DontRequireReceiver);

}

public void doNetDamage(GameObject other) {
	// Objects without a NetworkView take no networked damage.
	if(other.GetComponent<NetworkView>() != null){
		other.GetComponent<NetworkView>().RPC("networkDamage",RPCMode.AllBuffered, other.GetComponent<NetworkView>().isMine, damageAmount);
		other.GetComponent<NetworkView>().RPC("networkHit",RPCMode.AllBuffered, damageAmount);
		other.BroadcastMessage("newTarget", this.gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

[RPC]
public void networkDamage(bool mine, int amount){}

[RPC]
public void networkHit(int amount){}
}
