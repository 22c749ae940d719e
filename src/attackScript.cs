/*
 * Damage hitbox for bites, traps and fires. While a collider stays inside the trigger and passes
 * the target rules, it deals attackPower at most once per half second. Damage goes out locally as
 * OnDamage or over the network as a networkDamage RPC. Parent behaviours steer it with startAggro
 * and endAggro messages, and gotFrozen suspends it for a given time. It destroys itself when no
 * ground lies below after its first second, and a spawned fire near a dead player also removes
 * itself.
 */
using UnityEngine;
using System.Collections;

public class attackScript : MonoBehaviour {
	public int attackPower = 1;
	public GameObject bloodAnimation;
	public AudioClip attackSound;
	public bool enemy  = true;
	public bool requiresTarget = true;
	public bool controlBite = true;
	public bool checkTerrain = true;
	
	private bool canDamage = true;
	private bool isBite;
	private bool isAggro;
	private GameObject target;
	private float checkCounter;
	private RaycastHit hit;
	private bool isFrozen;
	private float frozenCounter;
	private GameObject player;
	private bool isDousing;

    // START //
	void Start ()
	{ 
		if (transform.name == "bite")
		{
			isBite = true;
		}
		
		// Only a spawned fire looks up the player. For every other object player stays null, which
		// keeps the proximity check in Update off.
		if (transform.name == "forestfireSingle(Clone)")
		{
			if (isDousing == false)
			{
				player = GameObject.FindGameObjectWithTag("Player");		
				if (player != null)
				{
					float dist = Vector3.Distance(transform.position, player.transform.position);
					if (dist < 6)
					{
						isDousing = true;
						BroadcastMessage("doDouse", SendMessageOptions.DontRequireReceiver);
					}
				}		
			}
		}
	}
	
	
	////////////
	// UPDATE //
	////////////
	void Update () {
		
		if (player != null)
		{ 
			float dist = Vector3.Distance(transform.position, player.transform.position);
			if (player.transform.tag == "dead")
			{
				if (dist < 6)
				{ 
					Destroy(gameObject);	
				}
			}
		}
		
		if (checkTerrain == true)
		{
			
			checkCounter += Time.deltaTime;		
			// The counter is never reset, so after one second the downward raycast runs every
			// frame and the object is destroyed on the first frame with nothing below it.
			if (checkCounter > 1f)
			{
				if (!Physics.Raycast(transform.position, -transform.up, out hit))
				{ 
					Destroy(gameObject);
				}
			}
		}
	
		
		// FROZEN COUNTDOWN //
		if (isFrozen == true)
		{
			frozenCounter -= Time.deltaTime;
			if (frozenCounter <= 0)
			{ 
				isFrozen = false;	
			}
		}
	}
	
	
	
	/////////////////////////
	// DAMAGE TRIGGER ONCE //
	/////////////////////////
	void OnTriggerStay ( Collider other)
	{ 
		if (isFrozen == false)
		{
			if (other.transform.gameObject.name != "aggroCollider")
			{
				// A hit counts when the entering object is the current aggro target. When enemy is
				// false, any tag other than Untagged, terrain or rain counts. When requiresTarget
				// is false, the Player or invisible tag counts.
				if (isAggro == true && target == other.gameObject
					|| enemy == false && other.tag != "Untagged" && other.tag != "terrain" && other.tag != "rain" //IF A TRAP && HITS A TAGGED OBJECT //
					|| requiresTarget == false && other.tag == "Player" || requiresTarget == false && other.tag == "invisible")
				{ 
					// canDamage is cleared before dealing damage and restored by resetDamage after
					// 0.5 s, so a collider staying inside takes at most one hit per half second.
					if (canDamage == true)
					{
						canDamage = false;
						
						if (attackSound != null && GetComponent<AudioSource>().enabled == true)
						{
							GetComponent<AudioSource>().PlayOneShot(attackSound);	
						}
						
						if (Network.isServer || Network.isClient)
						{
							if (other.GetComponent<NetworkView>() != null)
							{ 
								other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.All, other.GetComponent<NetworkView>().isMine, attackPower);	
							}
						}
						else
						{
							other.BroadcastMessage("OnDamage", attackPower, SendMessageOptions.DontRequireReceiver);	
						}
						
						other.BroadcastMessage("enemyHit", attackPower, SendMessageOptions.DontRequireReceiver);

						
						// PLAYER CAN HIT ENEMY //
						if (transform.tag != "Untagged")
						{
							other.BroadcastMessage("hitByTarget", gameObject, SendMessageOptions.DontRequireReceiver);	
						}
						
						if (bloodAnimation != null)
						{ 
							Vector3 mid; 
							mid = (transform.position + other.transform.position) / 2;
							Instantiate(bloodAnimation, mid, Quaternion.Euler(0, 0, 0));
						}	
						
						StartCoroutine(resetDamage());
					}
				}
			}
		}
	}
			
			
			
			/////////////////////
	// RESET CAN DAMAGE //
	/////////////////////
	IEnumerator resetDamage () {
		yield return new WaitForSeconds (0.5f);			
		
		canDamage = true;
	}	
	
	void gotFrozen ( float amount )
	{
		print ("bite received frozen update");
		isFrozen = true;
		frozenCounter = amount;	
	}
	
	void startAggro ( GameObject other )
	{
		isAggro = true;
		target = other;	
	}
	
	void endAggro ()
	{
		isAggro = false;	
	}
	
}
