/*
 * Drives a side-scrolling enemy that patrols at random, chases and shoots a projectile at a
 * target, and flees when scared. Other objects can also knock it back, freeze it or tame it by
 * calling or messaging its public methods. Update sets shared flags (isAggro, onPatrol, isScared,
 * canAttack, isFrozen, isTamed) and writes a target velocity, vel. The enemy then moves with one
 * CharacterController.Move per frame, blended from oldVel toward vel. Each branch that changes
 * direction saves the current velocity in oldVel and zeroes goTime to start a new blend. When
 * networked, only the owner runs it, and shots spawn on the server or, offline, locally.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class projectileEnemyBehavior : MonoBehaviour
{
	public bool aggroToPlayer = true;		//aggro to player
	public bool floatingEnemy;		//floats above ground
	public float runSpeed = 5;			//speed to run at
	public bool canShootProjectile = true;	//check if monster shoots magic
	public GameObject projectile;
	public float projectileDelay;
	public float shootWithinDistance = 10;	//within how far can monster can shoot projectile
	public float fireRate = 2;			//fire rate of magic
	public GameObject projectilePosition;	//position where the projectile comes out
	public float xVelocity = 10;
	public float yVelocity = 2;
	public AudioClip idleSound;
	public AudioClip attackSound;
	public bool isGhost;
	public bool canTame;
	public GameObject tameParticle;

	/// <summary>
	/// The object chased or fled from; it is set only by newTarget or hitByTarget, and scaredAway
	/// and the scared branch of Update need it set.
	/// </summary>
	private GameObject target;
	private CharacterController controller;
	private bool isAggro;
	/// <summary>
	/// These flags remember the direction last chosen, so the chase and flee branches restart the
	/// blend only when the direction changes, not on every frame.
	/// </summary>
	private bool goingLeft;
	private bool goingRight;
	private bool canAttack;
	private bool isScared;
	/// <summary>
	/// Subtracted from vel.y once per frame while airborne, not scaled by time.
	/// </summary>
	private float gravity = 1;
	/// <summary>
	/// Blend progress from oldVel to vel. It grows by transitionSpeed per second and Lerp clamps it
	/// at 1, so with 4 a change completes in 0.25 s.
	/// </summary>
	private float goTime;
	private float groundCounter;

	private float randIdleCounter;
	private float transitionSpeed = 4;

	/// <summary>
	/// Time since the last shot; a shot fires once it passes fireRate.
	/// </summary>
	private float canAtkCounter;

	private Vector3 oldVel;
	private Vector3 vel;

	/// <summary>
	/// Counts consecutive idle picks during patrol and is also the countdown for the idle sound at
	/// the end of Update; both uses write to it.
	/// </summary>
	private float idleCount;

	/// <summary>
	/// Starting x scale; x is set to this value or its negative to face the target.
	/// </summary>
	private float origScale;

	private bool onPatrol = true;
	private float patrolCounter;

	private RaycastHit rayRight;
	private RaycastHit rayLeft;

	private RaycastHit hit;

	private bool isTamed;

	private bool isFrozen;
	private float frozenCounter;

	/// <summary>
	/// Copies not owned locally disable this script, so only the owner moves the enemy. Without
	/// aggroToPlayer the enemy starts already able to attack.
	/// </summary>
	public void Start()
	{
		if(Network.isServer || Network.isClient)
		{
			if(!GetComponent<NetworkView>().isMine)
				enabled=false;
		}
		
		origScale = transform.localScale.x;
		randIdleCounter = Random.Range(1.5f,6f);
		
		controller = GetComponent<CharacterController>();
		
		idleCount = Random.Range(5f,10f);
		
		if(!aggroToPlayer)
			canAttack = true;
	}

	public void Update()
	{
		// A downward ray that hits nothing means the enemy has fallen below all geometry, so it is
		// destroyed.
		if(Physics.Raycast(transform.position, -transform.up, out hit))
		{
		}
		else
			Destroy(gameObject);

		if(onPatrol == true)
		{
			patrolCounter -= Time.deltaTime;
			
			if(patrolCounter<0)
			{
				int rand;
				// Every 1 to 3 seconds this picks 0 to 4, since the int overload excludes 5. A 0
				// walks left and a 1 walks right at speed 4; 2 to 4 stand still, so standing wins
				// three times out of five.
				rand = Random.Range(0,5);
				
				patrolCounter = Random.Range(1f,3f);
				
				if(rand == 0)
				{
					idleCount = 0;
					goingLeft = true;
					goingRight = false;
					
					oldVel = controller.velocity;
					vel = new Vector3(-4, vel.y, 0);
					goTime = 0;
				}
				
				if(rand == 1)
				{
					idleCount = 0;
					goingLeft = false;
					goingRight = true;
					
					oldVel = controller.velocity;
					vel = new Vector3(4, vel.y, 0);
					goTime = 0;
				}
				
				if (rand >= 2)
				{
					idleCount+=1;
					
					patrolCounter = Random.Range(1.5f,4f);
					
					oldVel = controller.velocity;
					vel = new Vector3(0, vel.y, 0);
					goTime = 0;
					
					// The second idle pick in a row plays the idle animation and holds it for 4
					// seconds.
					if(idleCount == 2)
					{
						BroadcastMessage("doIdle",SendMessageOptions.DontRequireReceiver);
						patrolCounter = 4;
					}
				}
			}
		}
			
		// dist stays 0 with no target, so the range checks below treat a missing target as close.
		float dist = 0;
		
		if(target!=null)
		{
			dist = Vector3.Distance(target.transform.position, transform.position); 
		}
		
		// Pins depth so the enemy stays on the play plane.
		Vector3 pos = transform.position;
		pos.z = 0.5f;
		transform.position = pos;
		
		// Once the target is beyond 22 units, the enemy returns to patrol and stops.
		if(isAggro && dist>22)
		{
			isAggro=false;
			onPatrol = true;
			
			oldVel = controller.velocity;
			BroadcastMessage("endAggro");
			vel = new Vector3(0, vel.y, 0);
			goTime = 0;
			goingLeft = false;
			goingRight = false;
		}
		
		// Runs away from the target's side. The flags keep the blend from restarting on every
		// frame.
		if(isScared)
		{
			if(target.transform.position.x > transform.position.x)
			{
				if(goingLeft == false)
				{
					goingLeft = true;
					goingRight = false;
					
					oldVel = controller.velocity;
					vel = new Vector3(-runSpeed, vel.y, 0);
					goTime = 0;
				}
			}
			else if(target.transform.position.x < transform.position.x)
			{
				if(goingRight == false)
				{
					goingLeft = false;
					goingRight = true;
					
					oldVel = controller.velocity;
					vel = new Vector3(runSpeed, vel.y, 0);
					goTime = 0;
				}
			}
		}
		
		// Chases while farther than 7 units and not yet in attack mode, moving toward the target:
		// positive x when the target is to the right.
		if(isAggro && (isTamed == false && isFrozen == false) && dist>7 && canAttack==false && isScared==false)
		{	
			if(target.transform.position.x > transform.position.x)
			{
				if(goingLeft == false)
				{
					goingLeft = true;
					goingRight = false;
					
					oldVel = controller.velocity;
					vel = new Vector3(runSpeed, vel.y, 0);
					goTime = 0;
				}
			}
			else if(target.transform.position.x < transform.position.x)
			{
				if(goingRight == false)
				{
					goingLeft = false;
					goingRight = true;
					
					oldVel = controller.velocity;
					vel = new Vector3(-runSpeed, vel.y, 0);
					goTime = 0;
				}
			}
		}
		
		if(isAggro && (isTamed == false && isFrozen == false))
		{
			if(dist<shootWithinDistance && isScared==false)
			{
				// Entering range for the first time switches to attack mode and stops the enemy.
				if(canAttack==false)
				{
					canAttack=true;
					oldVel = controller.velocity;
					vel = new Vector3(0, 0, 0);
					goTime = 0;
				}
				
				if(canShootProjectile)
				{
					if(target!=null)
					{
						//rotate to target
						if(target.transform.position.x<transform.position.x)
						{
							// Scale is written only when the sign actually has to change.
							if(transform.localScale.x != -origScale)
							{
								Vector3 scale = transform.localScale;
								scale.x = -origScale;
								transform.localScale = scale;
							}
						}
						
						if(target.transform.position.x>transform.position.x)
						{
							if(transform.localScale.x != origScale)
							{
								Vector3 scale = transform.localScale;
								scale.x = origScale;
								transform.localScale = scale;
							}
						}
					}

					if(canAttack && isScared==false)
					{
						canAtkCounter+=Time.deltaTime;
						
						// With fireRate 2, a shot fires once the counter passes 2, and doAttack
						// resets it to 0. Clients never fire here: offline the coroutine runs
						// directly, and the server sends an RPC to everyone, itself included.
						if(canAtkCounter>fireRate)
						{
							if (attackSound!=null && dist<18)
								GetComponent<AudioSource>().PlayOneShot(attackSound);
							
							if(!Network.isServer && !Network.isClient)
								StartCoroutine(doAttack());
							else if(Network.isServer)
								GetComponent<NetworkView>().RPC("doAttack", RPCMode.All); 
						}	
					}
				}
				
				else
					canAttack=false;
			}
			
			// One unit beyond shootWithinDistance leaves a band where neither branch changes
			// state. The counter is primed to fireRate - 0.25, so with fireRate 2 the first shot
			// after re-entering range comes about 0.25 s later.
			if(dist > (shootWithinDistance + 1)) 
			{
				canAttack = false;
				canAtkCounter = fireRate - 0.25f;
				
				goingLeft = false;
				goingRight = false;
			}		
			
		}
		
		// Outside aggro, the idle animation plays every 1.5 to 6 seconds.
		if(isAggro==false)
		{
			randIdleCounter-=Time.deltaTime;
			
			if(randIdleCounter<=0)
			{
				BroadcastMessage("doIdle",SendMessageOptions.DontRequireReceiver);
				randIdleCounter = Random.Range(1.5f,6f);
			}
		}
		

		// Grounded walkers keep vel.y at -1 so each Move still presses into the ground; in the
		// air, gravity accumulates.
		if(floatingEnemy==false)
		{
			if (!controller.isGrounded)
			{
				vel.y -= gravity;
			}
			
			else
				vel.y = -1;
			
		}
		
		// Freezing zeroes horizontal target speed until frozenCounter runs out; vertical motion
		// continues.
		if(isFrozen == true)
		{
			vel.x = 0;
			
			frozenCounter-=Time.deltaTime;
			
			if(frozenCounter<=0)
				isFrozen=false;
		}
		
		
		// Lerp clamps goTime at 1. For example, 0.125 s after a change goTime is 0.5, so the step
		// is halfway between the old and new velocity.
		goTime += Time.deltaTime * transitionSpeed;
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));

		
		
		// Floaters get no gravity. They cast a ray from below their centre and rise at 2 when an
		// obstacle within 5 units, not the player or tagged invisible, is hit while aggro;
		// otherwise they sink at 2.
		if(floatingEnemy)
		{
			if(goingLeft==true)
			{
				if (Physics.Raycast(transform.position-new Vector3(0,transform.localScale.y/2.2f,0), transform.right, out rayRight)) 
				{		
					if(rayRight.distance<5 && isAggro==true && rayRight.transform.tag!="Player" && rayRight.transform.tag!="invisible")
					{
								vel.y = 2;
					}
							
					else
					{
						vel.y = -2;
					}
				}
			}
		
			if(goingRight==true)
			{	
				if (Physics.Raycast(transform.position-new Vector3(0,transform.localScale.y/2.2f,0), -transform.right, out rayLeft)) 
				{	
			
					if(rayLeft.distance<5 && isAggro==true && rayLeft.transform.tag!="Player" && rayLeft.transform.tag!="invisible")
					{
								vel.y = 2;
					}
							
					else
					{
						vel.y = -2;
					}
				}
				
			}
		
		}
		
		// With no target dist is 0, so idle sounds play then too; doIdleSound spaces them 5 to 10
		// seconds apart.
		if(dist<18)
		{
			idleCount-=Time.deltaTime;
			
			if(idleCount<0)
			{
				idleCount = 1;
				doIdleSound();
			}
		}
	}


	/// <summary>
	/// Spawns and launches one projectile, either locally or as an RPC on every peer. The attack
	/// animation is broadcast locally, or sent by the server as an RPC to all. A projectile is
	/// created only offline or on the server, since Network.Instantiate replicates it to clients;
	/// everywhere else the method stops at the null check.
	/// </summary>
	[RPC]
	public IEnumerator doAttack()
	{
		canAtkCounter = 0;
		
		if(!Network.isServer)
			BroadcastMessage("doAttackAnim", SendMessageOptions.DontRequireReceiver);
		else
			GetComponent<NetworkView>().RPC("doAttackAnim", RPCMode.All);

		GameObject projPrefab=null;
		
		if(!Network.isServer && !Network.isClient )
			projPrefab = (GameObject)Instantiate(projectile, projectilePosition.transform.position, Quaternion.Euler(0,0,0));
		else if(Network.isServer)
			projPrefab = (GameObject)Network.Instantiate(projectile, projectilePosition.transform.position, Quaternion.Euler(0,0,0), 0);
		
		if(projPrefab==null)
			yield break;
		
		// Parenting keeps the projectile with the enemy during projectileDelay, and getTarget
		// hands it the current target.
		projPrefab.transform.parent = transform;
		
		projPrefab.SendMessage("getTarget", target, SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(projectileDelay);
		
		
		
		float yVel = 0;

		float xVel = 0;


		// Horizontal launch speed follows the direction flags: xVelocity when goingLeft, its
		// negative when goingRight, and 0 when neither is set. Vertical speed is always yVelocity.
		if(goingLeft)
			xVel=xVelocity;
			
		if(goingRight)
			xVel=-xVelocity;
			
		yVel=yVelocity;
		
		// A projectile launched here leaves the enemy; one with no launch velocity, such as a
		// ghost's fireball, stays in the mouth until it lets go itself.
		if(xVel!=0 || yVel!=0)
			projPrefab.transform.parent = null;
		

		
		
		if(xVel!=0)
		{
			// Each axis is written separately so the other axis keeps the Rigidbody's current
			// velocity; the projectile prefab needs a Rigidbody.
			Vector3 projVel = projPrefab.transform.GetComponent<Rigidbody>().velocity;
			projVel.x = xVel;
			projPrefab.transform.GetComponent<Rigidbody>().velocity = projVel;
		}
		
		if(yVel!=0)
		{
			Vector3 projVel = projPrefab.transform.GetComponent<Rigidbody>().velocity;
			projVel.y = yVel;
			projPrefab.transform.GetComponent<Rigidbody>().velocity = projVel;
		}
		
		// Returns to patrol after each shot.
		onPatrol=true;
	}


	/// <summary>
	/// Requires target. It drops aggro and sets the flee velocity at once, unlike Update, which
	/// does so only on a change of direction. If the target shares the enemy's x, the direction
	/// stays unchanged.
	/// </summary>
	public void scaredAway()
	{
		isScared=true;
		
		
		
		isAggro = false;
		BroadcastMessage("endAggro");
		
		if(target.transform.position.x > transform.position.x)
			{
				goingLeft = true;
				goingRight = false;
				
				oldVel = controller.velocity;
				vel = new Vector3(-runSpeed, vel.y, 0);
				goTime = 0;
			}
			else if(target.transform.position.x < transform.position.x)
			{
				goingLeft = false;
				goingRight = true;
				
				oldVel = controller.velocity;
				vel = new Vector3(runSpeed, vel.y, 0);
				goTime = 0;
			}
	}

	/// <summary>
	/// Aggro resumes only for enemies that aggro to the player; onPatrol is left as it is.
	/// </summary>
	public void scaredEnd()
	{
		isScared=false;
		
		if(aggroToPlayer==true)
			isAggro=true;
	}

	public void doIdleSound()
	{
		idleCount = Random.Range(5f,10f);
		
		if (idleSound!=null)
		GetComponent<AudioSource>().PlayOneShot(idleSound);
	}

	/// <summary>
	/// Ignored while already aggro, for its own object, or once tamed. IgnoreCollision runs only
	/// when both colliders are enabled, letting the enemy and target pass through each other.
	/// Without aggroToPlayer, the target is stored and startAggro is broadcast, but the enemy does
	/// not aggro.
	/// </summary>
	public void newTarget(GameObject other)
	{
		bool bo=true;
		
		if(isAggro == false && other.gameObject!=gameObject && isTamed==false)
		{
			target = other;
			if(other.GetComponent<Collider>().enabled == bo && GetComponent<Collider>().enabled==bo)
				Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
			
		
			
			if(aggroToPlayer==true)
			{
				isAggro=true;
				onPatrol = false;
			}
			
			goingLeft = false;
			goingRight = false;
			
			BroadcastMessage("startAggro", other);
		}
	}

	/// <summary>
	/// Finds the player object by name and treats it as having hit this enemy.
	/// </summary>
	[RPC]
	public void networkTarget()
	{
		hitByTarget(GameObject.Find("Player-new(Clone)"));
	}

	/// <summary>
	/// Unlike newTarget, this always replaces the target, even while aggro or tamed, and broadcasts
	/// startAggro only when it aggros.
	/// </summary>
	public void hitByTarget(GameObject other)
	{
		bool bo=true;

		target = other;
		
		if(other.GetComponent<Collider>().enabled == bo && GetComponent<Collider>().enabled==bo)
			Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
		
		if(aggroToPlayer==true)
		{
			isAggro=true;
			BroadcastMessage("startAggro", other);
			onPatrol = false;
		}
			
		
		goingLeft = false;
		goingRight = false;
	}

	/// <summary>
	/// Fires at once when in attack mode, then blocks further instant shots for 1 second through
	/// resetAttack.
	/// </summary>
	public void instantAttack()
	{
		if(canAttack && isTamed==false)
		{
			canAttack=false;
			StartCoroutine(doAttack());
			StartCoroutine(resetAttack());
		}
	}

	public IEnumerator resetAttack()
	{
		yield return new WaitForSeconds(1);
		canAttack=true;
	}

	/// <summary>
	/// Knocks the enemy toward negative x with upward speed 6. Horizontal speed is two thirds of
	/// runSpeed but at least 6: runSpeed 5 gives 3.33, raised to 6, and runSpeed 12 gives 8. goTime
	/// 1 applies it at once, and after 0.25 s the enemy blends to a stop. Ghosts ignore hits.
	/// </summary>
	public IEnumerator hitFromLeft()
	{
		if(isGhost==false)
		{
			
			oldVel = new Vector3(0, 0, 0);
			
			float hitSpeed = runSpeed/3*2;
			if(hitSpeed < 6)
				hitSpeed = 6;
				
			vel = new Vector3(-hitSpeed, 6, 0);
			
			goTime = 1;
			yield return new WaitForSeconds(0.25f);
			
			
			oldVel = controller.velocity;
			vel = new Vector3(0, vel.y, 0);
			goTime = 0;
			
			goingLeft = false;
			goingRight = false;
		}
	}

	/// <summary>
	/// Mirror of hitFromLeft, pushing toward positive x.
	/// </summary>
	public IEnumerator hitFromRight()
	{
		if(isGhost==false)
		{
			oldVel = new Vector3(0, 0, 0);
			
			float hitSpeed = runSpeed/3*2;
			if(hitSpeed < 6)
				hitSpeed = 6;
				
			vel = new Vector3(hitSpeed, 6, 0);
			
			goTime = 1;
			yield return new WaitForSeconds(0.25f);
			
			
			oldVel = controller.velocity;
			vel = new Vector3(0, vel.y, 0);
			goTime = 0;
			
			goingLeft = false;
			goingRight = false;
		}
	}

	/// <summary>
	/// amount is the freeze length in seconds, counted down in Update.
	/// </summary>
	public void gotFrozen(float amount)
	{
		isFrozen = true;
		frozenCounter = amount;
	}

	/// <summary>
	/// Only tameable enemies respond. Clearing aggroToPlayer keeps the enemy from aggroing again,
	/// isTamed blocks new targets and attacks, and tameParticle must be assigned.
	/// </summary>
	public void gotTamed()
	{
		if(canTame)
		{
			aggroToPlayer = false;
			isAggro = false;
			isTamed = true;
			
			tameParticle.SetActive(true);
		}	
	}
}
