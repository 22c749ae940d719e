/*
 * Runs an enemy that walks on the floor or hangs from a ceiling, and chases, spits at or flees
 * from one target on a flat 2D plane. Each Update picks a wanted velocity `vel` from the aggro,
 * scared and attack flags. It then moves the CharacterController by blending from `oldVel` to
 * `vel` as `goTime` grows, so every change of direction resets `oldVel` and `goTime` to start a
 * short ramp. Other objects steer it by message: newTarget, scaredAway, scaredEnd, and the
 * knockback coroutines hitFromLeft and hitFromRight. On a ceiling the sprite is flipped upside
 * down, and switchToGround drops it to the floor.
 */
using UnityEngine;

[System.Serializable]
public class spiderBehavior : MonoBehaviour
{
	public bool onCeiling;
	public float runSpeed = 5;
	public GameObject spiderSpit;
	public bool straightShot;
	public AudioClip idleSound;
	public AudioClip attackSound;
	private GameObject target;
	private CharacterController controller;
	private bool isAggro;
	private bool goingLeft;
	private bool goingRight;
	private bool canAttack;
	private bool isScared;
	private float gravity = 1.0f;
	private float goTime;
	private float groundCounter;
	private float randIdleCounter;
	private float transitionSpeed = 4.0f;
	private float canAtkCounter = 2.5f;
	private Vector3 oldVel;
	private Vector3 vel;
	private float idleCounter;
	private float origScale;
	private RaycastHit hit;
	
	public virtual void  Start ()
	{
		// In a networked session, copies this peer does not own disable themselves so their Update
		// never runs, but the rest of Start still does.
		if (Network.isServer || Network.isClient)
		{
			if (!gameObject.GetComponent<NetworkView>().isMine)
			{
				enabled = false;
			}
		}
		transform.parent = null;
		
		// Facing is carried by the sign of localScale.x: origScale means facing right and
		// -origScale means facing left.
		origScale = transform.localScale.x;
		
		randIdleCounter = Random.Range(1.5f, 6.0f);
		
		if (onCeiling)
		{
			Vector3 ceilingScale = transform.localScale;
			// This sets y to exactly -1 and does not negate the current value; switchToGround
			// later sets it back to exactly 1.
			ceilingScale.y = -1.0f;
			transform.localScale = ceilingScale;
		}
		
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		idleCounter = Random.Range(5.0f, 10.0f);
		
	}
	
	public virtual void  Update ()
	{
		float distance = default(float);
		
		// If a ray straight down along -transform.up hits nothing at all, the spider is destroyed.
		if (!Physics.Raycast(transform.position, -transform.up, out hit))
		{
			Destroy(gameObject);
		}
		
		if (controller.velocity.x < 0 && transform.localScale.x != -origScale)
		{
			Vector3 leftScale = transform.localScale;
			leftScale.x = -origScale;
			transform.localScale = leftScale;
		}
		
		if (controller.velocity.x > 0 && transform.localScale.x != origScale)
		{
			Vector3 rightScale = transform.localScale;
			rightScale.x = origScale;
			transform.localScale = rightScale;
		}
		
		// isAggro is only set by newTarget or scaredEnd, so here target has already been assigned.
		if (isAggro && target.transform.tag != "Player")
		{
			isAggro = false;
		}
		
		// With no target, distance stays 0, so every "distance <" test below passes; for example,
		// the idle-sound countdown still runs.
		if (target != null)
		{
			distance = Vector3.Distance(target.transform.position, transform.position);
		}
		
		Vector3 flatPosition = transform.position;
		// Pinning z keeps the spider on the gameplay plane no matter how collisions push it.
		flatPosition.z = 0.5f;
		transform.position = flatPosition;
		
		// Beyond 16 units the spider loses interest and eases to a stop instead of halting in one
		// frame.
		if (isAggro && distance > 16)
		{
			isAggro = false;
			oldVel = controller.velocity;
			vel = new Vector3(0, 0, 0);
			goTime = 0;
			goingLeft = false;
			goingRight = false;
		}
		
		if (isScared)
		{
			// The goingLeft and goingRight guards make the velocity reset happen once per change
			// of direction, not every frame, because a reset every frame would keep restarting the
			// ramp at goTime 0.
			if (target.transform.position.x > transform.position.x && !goingLeft)
			{
				goingLeft = true;
				goingRight = false;
				oldVel = controller.velocity;
				vel = new Vector3(-runSpeed, 0, 0);
				goTime = 0;
			}
			
			if (target.transform.position.x < transform.position.x && !goingRight)
			{
				goingLeft = false;
				goingRight = true;
				oldVel = controller.velocity;
				vel = new Vector3(runSpeed, 0, 0);
				goTime = 0;
			}
		}
		
		if (isAggro)
		{
			// The spider chases only while the target is farther than 7 units; at exactly 7,
			// neither this branch nor the attack branch runs.
			if (distance > 7 && !canAttack && !isScared)
			{
				if (target.transform.position.x > transform.position.x && !goingRight)
				{
					goingRight = true;
					goingLeft = false;
					oldVel = controller.velocity;
					vel = new Vector3(runSpeed, 0, 0);
					goTime = 0;
				}
				
				if (target.transform.position.x < transform.position.x && !goingLeft)
				{
					goingLeft = true;
					goingRight = false;
					oldVel = controller.velocity;
					vel = new Vector3(-runSpeed, 0, 0);
					goTime = 0;
				}
			}
			
			if (distance < 7 && !isScared)
			{
				// Stopping happens once, on the frame canAttack first turns true, while the facing
				// checks below run every frame in range.
				if (!canAttack)
				{
					canAttack = true;
					oldVel = controller.velocity;
					vel = new Vector3(0, 0, 0);
					goTime = 0;
				}
				
				if (target.transform.position.x < transform.position.x && transform.localScale.x != -origScale)
				{
					Vector3 faceLeftScale = transform.localScale;
					faceLeftScale.x = -origScale;
					transform.localScale = faceLeftScale;
				}
				
				if (target.transform.position.x > transform.position.x && transform.localScale.x != origScale)
				{
					Vector3 faceRightScale = transform.localScale;
					faceRightScale.x = origScale;
					transform.localScale = faceRightScale;
				}
				
				if (canAttack && !isScared)
				{
					// canAtkCounter starts at 2.5, so the first spit comes about 0.5 s after
					// entering range. doAttack sets it back to 0 before its first yield, so later
					// spits come about 3 s apart.
					canAtkCounter += Time.deltaTime;
					if (canAtkCounter > 3.0f)
					{
						if (attackSound != null && distance < 18)
						{
							GetComponent<AudioSource>().PlayOneShot(attackSound);
						}
						
						StartCoroutine(doAttack());
					}
				}
			}
			
			if (distance > 7 && canAttack)
			{
				// Clearing the direction flags lets the chase branch pick a direction again on the
				// next frame.
				canAttack = false;
				goingLeft = false;
				goingRight = false;
			}
		}
		
		if (!isAggro)
		{
			randIdleCounter -= Time.deltaTime;
			if (randIdleCounter <= 0)
			{
				// The doIdle message goes to this object and all its children, and no receiver is
				// required.
				BroadcastMessage("doIdle", SendMessageOptions.DontRequireReceiver);
				randIdleCounter = Random.Range(1.5f, 6.0f);
			}
		}
		
		// On the ceiling, vel.y is reset to 1 so it presses upward; the next check adds gravity
		// while nothing is above.
		if (!controller.isGrounded && !onCeiling)
		{
			// Gravity is taken off once per frame, not per second: after 10 airborne frames, vel.y
			// is 10 lower than it was.
			vel.y -= gravity;
		}
		else
		{
			// On the floor, a small downward push keeps the controller touching the ground, so
			// isGrounded stays true on the next frame.
			vel.y = onCeiling ? 1 : -1;
		}
		
		if (onCeiling && (controller.collisionFlags & CollisionFlags.Above) == 0)
		{
			vel.y += gravity;
		}
		
		// transitionSpeed 4 finishes the blend 0.25 s after a reset, because Lerp clamps t at 1.
		// For example, 0.1 s after a reset t is 0.4, so the move is 60% oldVel and 40% vel,
		// vertical part included.
		goTime += Time.deltaTime * transitionSpeed;
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));
		
		if (onCeiling)
		{
			if ((controller.collisionFlags & CollisionFlags.Above) != 0)
			{
				groundCounter = 0;
			}
			else
			{
				groundCounter += Time.deltaTime;
				// Losing ceiling contact for more than 0.05 s in a row makes the spider drop. The
				// counter resets on any frame that touches the ceiling.
				if (groundCounter > 0.05f)
				{
					// Clients and offline games switch locally. The server sends the RPC to all
					// peers, itself included.
					if (!Network.isServer)
					{
						switchToGround();
					}
					else
					{
						GetComponent<NetworkView>().RPC("switchToGround", RPCMode.All);
					}
				}
			}
		}
		
		// The idle sound plays only within 18 units; with no target this always holds, since
		// distance is 0.
		if (distance < 18)
		{
			idleCounter -= Time.deltaTime;
			if (idleCounter < 0 && distance < 18)
			{
				doIdleSound();
				idleCounter = Random.Range(4.0f, 8.0f);
			}
		}
		
		if (distance > 300)
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Can be called as an RPC. It turns the spider upright, clears vertical speed and lifts it by
	/// 0.5 units.
	/// </summary>
	[RPC()]
	public virtual void  switchToGround ()
	{
		vel.y = 0;
		onCeiling = false;
		Vector3 groundScale = transform.localScale;
		groundScale.y = 1.0f;
		transform.localScale = groundScale;
		Vector3 groundPosition = transform.position;
		groundPosition.y = transform.position.y + 0.5f;
		transform.position = groundPosition;
	}
	
	/// <summary>
	/// Broadcasts spitAttack, waits 0.5 s, then spawns spit a quarter of the x scale ahead and 0.25
	/// units up. In a networked session the spit is spawned over the network. Facing is read after
	/// the wait.
	/// </summary>
	public virtual System.Collections.IEnumerator doAttack ()
	{
		canAtkCounter = 0;
		BroadcastMessage("spitAttack", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.5f);
		
		GameObject spitPrefab = null;
		if (Network.isServer || Network.isClient)
		{
			spitPrefab = (GameObject)Network.Instantiate(spiderSpit, transform.position+new Vector3(transform.localScale.x/4, 0.25f, 0), Quaternion.Euler(0, 0, 0), 0);
		}
		else
		{
			spitPrefab = (GameObject)Instantiate(spiderSpit, transform.position+new Vector3(transform.localScale.x/4, 0.25f, 0), Quaternion.Euler(0, 0, 0));
		}
		float yVel = 0;
		float xVel = 0;
		// An arcing shot goes up 8 from the floor or down 2 from a ceiling, with x speed between
		// 14 and 22 toward the facing side. A straight shot is level at 40. A zero x scale leaves
		// an arcing shot with no x speed.
		if (!straightShot)
		{
			if (onCeiling)
			{
				yVel = -2;
			}
			else
			{
				yVel = 8;
			}
			
			if (transform.localScale.x > 0)
			{
				xVel = Random.Range(14f, 22f);
			}
			
			if (transform.localScale.x < 0)
			{
				xVel = Random.Range(-14f, -22f);
			}
		}
		else
		{
			yVel = 0;
			if (transform.localScale.x > 0)
			{
				xVel = 40;
			}
			else
			{
				xVel = -40;
			}
		}
		
		spitPrefab.transform.GetComponent<Rigidbody>().velocity = new Vector3(xVel, yVel, 0);
	}
	
	public virtual void  OnTriggerEnter (Collider other)
	{
		// This checks the collider's name, not its tag, and only acts while on the ceiling.
		if (other.name == "Player" && onCeiling)
		{
			if (!Network.isServer)
			{
				switchToGround();
			}
			else
			{
				GetComponent<NetworkView>().RPC("switchToGround", RPCMode.All);
			}
		}
	}
	
	/// <summary>
	/// Sets the flee direction at once, away from the target's side. Update keeps it current while
	/// isScared; equal x leaves the velocity unchanged.
	/// </summary>
	public virtual void  scaredAway ()
	{
		isScared = true;
		isAggro = false;
		
		if (target.transform.position.x > transform.position.x)
		{
			goingLeft = true;
			goingRight = false;
			oldVel = controller.velocity;
			vel = new Vector3(-runSpeed, 0, 0);
			goTime = 0;
		}
		
		if (target.transform.position.x < transform.position.x)
		{
			goingLeft = false;
			goingRight = true;
			oldVel = controller.velocity;
			vel = new Vector3(runSpeed, 0, 0);
			goTime = 0;
		}
	}
	
	public virtual void  scaredEnd ()
	{
		isScared = false;
		// Aggro resumes on the same target, with no new call to newTarget.
		isAggro = true;
	}
	
	public virtual void  doIdleSound ()
	{
		// When called from Update, this 5–10 s value is replaced right after by a 4–8 s one.
		idleCounter = Random.Range(5.0f, 10.0f);
		
		if (idleSound != null)
		{
			GetComponent<AudioSource>().PlayOneShot(idleSound);
		}
	}
	
	public virtual void  newTarget (GameObject other)
	{
		// While aggressive the current target sticks, and later calls do nothing.
		if (!isAggro)
		{
			target = other;
			isAggro = true;
			goingLeft = false;
			goingRight = false;
		}
	}
	
	public virtual System.Collections.IEnumerator hitFromLeft ()
	{
		oldVel = new Vector3(0, 0, 0);
		// Knockback speed is two thirds of runSpeed, but never below 6: runSpeed 5 gives 3.33,
		// raised to 6; runSpeed 12 gives 8.
		float hitSpeed = runSpeed / 3 * 2;
		if (hitSpeed < 6)
		{
			hitSpeed = 6;
		}
		
		vel = new Vector3(-hitSpeed, 6, 0);
		// Setting goTime to 1 applies the knockback velocity at once, with no ramp.
		goTime = 1.0f;
		
		yield return new WaitForSeconds(0.25f);
		
		oldVel = controller.velocity;
		// After 0.25 s, only the horizontal part eases to 0; vel.y keeps whatever value Update has
		// given it by then.
		vel = new Vector3(0, vel.y, 0);
		goTime = 0;
		goingLeft = false;
		goingRight = false;
	}
	
	public virtual System.Collections.IEnumerator hitFromRight ()
	{
		oldVel = new Vector3(0, 0, 0);
		float hitSpeed = runSpeed / 3 * 2;
		if (hitSpeed < 6)
		{
			hitSpeed = 6;
		}
		
		vel = new Vector3(hitSpeed, 6, 0);
		goTime = 1.0f;
		
		yield return new WaitForSeconds(0.25f);
		
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		goTime = 0;
		goingLeft = false;
		goingRight = false;
	}
}
