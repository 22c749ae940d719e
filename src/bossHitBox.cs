/*
 * Hit box on a child of the boss that passes damage on to the parent's takeHealth, either locally
 * or as an RPC to the server. While a Player- or invisible-tagged collider stays inside it, it
 * asks ancestors to run setupAttack at most once every 0.25 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bossHitBox : MonoBehaviour {
	public bool canSend;

	public bossHitBox (){
		canSend = true;
	}

	public void Start (){
		Physics.IgnoreCollision(transform.parent.GetComponent<Collider>(), transform.GetComponent<Collider>());
	}

	[RPC]
	public void networkHit( int amount  ){
		transform.parent.GetComponent<NetworkView>().RPC("takeHealth", RPCMode.Server, amount);
	}

	[RPC]
	public void networkDamage( bool mine, int amount  ){
	}

	public void gotHit( int amount  ){
		SendMessageUpwards("takeHealth", amount, SendMessageOptions.DontRequireReceiver);
	}

	public void OnTriggerStay( Collider other  ){
		if(canSend) {
			if(other.tag == "Player" || other.tag == "invisible") {
				canSend = false;
				// Only offline play or the server starts the attack; clients just run the
				// throttle.
				if(!Network.isServer && !Network.isClient || Network.isServer) {
					SendMessageUpwards("setupAttack", SendMessageOptions.DontRequireReceiver);
				}
				StartCoroutine(resetSend());
			}
		}
	}

	public IEnumerator resetSend (){
		yield return new WaitForSeconds(0.25f);
		canSend = true;
	}

	public void Main (){}
}
