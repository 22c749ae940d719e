using UnityEngine;
using System.Collections;

[System.Serializable]
public class bossHitBox : MonoBehaviour {
	public bool canSend;

	public bossHitBox (){
		canSend = true;
	}

	public void Start (){
		Physics.IgnoreCollision(((Component)((Component) this).transform.parent).GetComponent<Collider>(), ((Component)((Component) this).transform).GetComponent<Collider>());
	}

	[RPC]
	public void networkHit( int amount  ){
		((Component)((Component) this).transform.parent).GetComponent<NetworkView>().RPC("takeHealth", RPCMode.Server, amount);
	}

	[RPC]
	public void networkDamage( bool mine, int amount  ){
	}

	public void gotHit( int amount  ){
		((Component) this).SendMessageUpwards("takeHealth", amount, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// canSend limits attack requests to one per 0.25 seconds while a player stays inside the
	/// trigger.
	/// </summary>
	public void OnTriggerStay( Collider other  ){
		if(canSend) {
			if(((Component) other).tag == "Player" || ((Component) other).tag == "invisible") {
				canSend = false;
				// Only offline play or the server starts an attack, so networked clients never run
				// the attack logic themselves.
				if(!Network.isServer && !Network.isClient || Network.isServer) {
					((Component) this).SendMessageUpwards("setupAttack", SendMessageOptions.DontRequireReceiver);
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
