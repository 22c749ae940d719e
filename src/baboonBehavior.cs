/*
 * Ranged attacker driven by a target it receives through newTarget. Once it has one, it plays an
 * idle sound every 4 to 8 s and runs doAttack every 2.5 s; doAttack triggers the throw animation,
 * waits half a second, then spawns a projectile and passes it the offset to the target. It faces
 * the target by flipping the sign of its starting x scale and drops the target once horizontal
 * distance exceeds 24. Offline everything runs locally. On a server, facing and animation go to
 * all as RPCs and the projectile is network-instantiated, while a pure client only plays the
 * sounds.
 */
using UnityEngine;
using System.Collections;

public class baboonBehavior : MonoBehaviour {

	public GameObject projectile;
	public GameObject projectilePoint;
	public AudioClip attackSound;
	public AudioClip idleSound;
	
	private GameObject target;
	
	private float attackCounter;
	private float idleCounter = 3;
	private bool isAggro;
	
	private float origX;
	
	void Start () {	
		origX = transform.localScale.x;	
	}
	
	
	////////////
	// UPDATE //
	////////////
	void Update () {
		
		if (isAggro == true)
		{
			attackCounter += Time.deltaTime;
			if (attackCounter > 2.5f)
			{
				attackCounter = 0;
				StartCoroutine(doAttack());
			}
			
			idleCounter -= Time.deltaTime;
			if (idleCounter <= 0)
			{
				GetComponent<AudioSource>().PlayOneShot(idleSound);
				idleCounter = Random.Range(4f, 8f);
			}
		}
		
		
		// FACING RIGHT OR LEFT //
		if (target != null)
		{ 
			float dist = target.transform.position.x - transform.position.x;
			if (dist < 0)
			{ 
				dist *= -1;
			}
			
			if (target.transform.position.x < transform.position.x)
			{ 
				// The scale check stops the flip from being resent every frame once it already
				// faces the right way.
				if (transform.localScale.x != -origX)
				{
					if (Network.isServer == false && Network.isClient == false)
					{
						switchDir(false);
					}
					else if (Network.isServer == true)
					{ 
						GetComponent<NetworkView>().RPC("switchDir", RPCMode.All, false);	
					}
				}
			}
			
			
			if (target.transform.position.x > transform.position.x)
			{ 
				if (transform.localScale.x != origX)
				{
					if (Network.isServer == false && Network.isClient == false)
					{
						switchDir(true);
					}
					else if (Network.isServer == true)
					{ 
						GetComponent<NetworkView>().RPC("switchDir", RPCMode.All, true);	
					}
				}
			}
			
			
			if (dist > 24)
			{
				isAggro = false;
				target = null;
			}
		}
	}
	
	
	/////////////////
	// TURN L OR R //
	/////////////////
	[RPC]
	void switchDir ( bool dir )
	{ 
		if (dir == true)
		{ 
			Vector3 scale = transform.localScale;
			scale.x = origX;
			transform.localScale = scale;
		}
		else
		{ 
			Vector3 scale = transform.localScale;
			scale.x = -origX;
			transform.localScale = scale;
		}		
	}

	
	
	/////////////////
	// NEW TARGETS //
	/////////////////
	void newTarget ( GameObject other )
	{ 
		// Only the first target is accepted; another arrives only after the current one moves out
		// of range and both fields are cleared.
		if (target == null && isAggro == false)
		{
			
			isAggro = true;
			target = other;
		}
	}
	

	
	////////////////
	// DO ATTACK! //
	////////////////
	IEnumerator doAttack ()
	{ 			
		if (attackSound != null)
		{ 
			GetComponent<AudioSource>().PlayOneShot(attackSound);	
		}	
	
		if (Network.isServer == false && Network.isClient == false)
		{
			BroadcastMessage("attackAnimation", SendMessageOptions.DontRequireReceiver);
		}
		else if (Network.isServer == true)
		{ 
			GetComponent<NetworkView>().RPC("attackAnimation", RPCMode.All);	
		}
		
		yield return new WaitForSeconds(0.5f);	
		if (target != null)
		{ 	
			// The vector is taken after the wind-up and measured from the baboon's origin rather
			// than from the projectile point.
			Vector3 dist = (target.transform.position - transform.position);
			if (Network.isServer == false && Network.isClient == false)
			{
				GameObject obj = Instantiate(projectile, projectilePoint.transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
				obj.SendMessage("distance", dist, SendMessageOptions.DontRequireReceiver);
			}
			else if (Network.isServer == true)
			{ 
				GameObject obj = Network.Instantiate(projectile, projectilePoint.transform.position, Quaternion.Euler(0, 0, 0), 0) as GameObject;	
				obj.SendMessage("distance", dist, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

}
