/*
 * Trigger-volume sensor for a parent creature that reports nearby colliders upward as targets.
 * After a four-second warm-up it makes the parent's collider ignore physical contact with selected
 * tagged colliders. It then reports matching intruders to the ancestors as newTarget. Each flag
 * matches either a tag or an exact spawned-clone object name, and several flags can fire for one
 * collider in the same call. The newTarget receivers shown here keep only the first target they
 * get while idle.
 */
using UnityEngine;
using System.Collections;

public class aggroTarget : MonoBehaviour
{
	public bool player;
	public bool mountainLion;
	public bool fox;
	public bool porcupine;
	public bool wolf;
	public bool hunter;
	public bool bear;
	public bool snake;
	public bool spider;	
	public bool warthog;
	public bool ghost;
	public bool skunk;
	public bool deer;
	public bool elk;	
	public bool friendly;
	public bool attackInstantly;
	public bool ignoreEnemyPhysics = true;
	
	/// <summary>
	/// Stays false until Start's coroutine has waited four seconds, so contacts made right after
	/// spawning are ignored entirely, including the collision-ignoring step.
	/// </summary>
	private bool canAggro;

    // START //
	IEnumerator Start ()
	{
		yield return new WaitForSeconds(4);
		canAggro = true;
	}
	
	//////////////////////
	// ON TRIGGER ENTER //
	//////////////////////
	void OnTriggerEnter ( Collider other)
	{ 
		if (canAggro)
		{
			// The two branches differ only in whether Enemy-tagged colliders also stop colliding
			// with the parent. The comparison skips the parent's own collider, and the code
			// expects a parent object carrying a Collider.
			if (ignoreEnemyPhysics)
			{
				if (other.tag == "Player" || other.tag == "invisible" || other.tag == "Friendly" || other.tag == "Enemy")
				{
					if (other.GetComponent<Collider>() != transform.parent.GetComponent<Collider>())
					{	
						Physics.IgnoreCollision(other.GetComponent<Collider>(), transform.parent.GetComponent<Collider>());
					}			
				}
			}
			else
			{
				if (other.tag == "Player" || other.tag == "invisible" || other.tag == "Friendly")
				{
					if (other.GetComponent<Collider>() != transform.parent.GetComponent<Collider>())
					{	
						Physics.IgnoreCollision(other.GetComponent<Collider>(), transform.parent.GetComponent<Collider>());
					}			
				}
			}
			
			// The player flag also accepts the invisible tag, so a player in that state is still
			// targeted.
			if (player == true)
			{ 
				if (other.tag == "Player" || other.tag == "invisible")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (mountainLion)
			{ 
				// Animal flags match by exact instantiated name, so an object without the (Clone)
				// suffix or with another name is never picked up.
				if (other.name == "mountainlion(Clone)")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (fox == true)
			{ 
				if (other.name == "Fox(Clone)" || other.name == "ArcticFox(Clone)")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			} 
			
			if (porcupine == true)
			{ 
				if (other.name == "Porcupine(Clone)")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (wolf == true)
			{ 
				if (other.name == "Wolf(Clone)")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (hunter == true)
			{ 
				if (other.name == "HunterBlue(Clone)" || other.name == "HunterRed(Clone)" || other.name == "HunterCowboy1(Clone)" || other.name == "HunterCowboy2(Clone)")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (bear == true)
			{ 
				if (other.name == "Bear(Clone)" || other.name == "PolarBear(Clone)")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
								
			if (snake == true)
			{ 
				if (other.name == "Snake(Clone)")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (spider == true)
			{ 
				if (other.name == "Spider(Clone)")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}	
			
			if (warthog)
			{ 
				if (other.name == "Warthog(Clone)")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (ghost)
			{ 
				if (other.name == "Ghost1(Clone)" || other.name == "Ghost2(Clone)" || other.name == "Skeleton(Clone)")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (skunk == true)
			{ 
				if (other.name == "Skunk(Clone)")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (elk == true)
			{ 
				if (other.name == "Elk(Clone)")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (deer)
			{ 
				if (other.name == "DeerFriendly(Clone)")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (friendly == true)
			{ 
				if (other.tag == "Friendly")
				{
					SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			// Unlike the flags above, this sends instantAttack with no argument for any Enemy or
			// Player tag, independent of the other flags.
			if (attackInstantly == true)
			{ 
				if (other.tag == "Enemy" || other.tag == "Player")
				{
					SendMessageUpwards("instantAttack", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
