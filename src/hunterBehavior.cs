/*
 * Drives an enemy hunter's movement and combat: it wanders randomly on patrol, switches to aggro
 * when given a target by newTarget, hitByTarget or networkTarget, closes to within 9 units, faces
 * the target and fires a bullet every two seconds through doAttack. Each motion request is written
 * into vel while oldVel keeps the previous velocity, and Update blends between them with goTime
 * before one CharacterController.Move per frame. Sibling components hear of state changes through
 * BroadcastMessage (startAggro, inAggro, outAggro, groundAttack). In networked play only the
 * owning instance runs Update, and the server relays facing and attacks to every peer by RPC.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class hunterBehavior : MonoBehaviour {

public float runSpeed		= 6;				// How fast the character should move forward/backward

public GameObject bullet;
public GameObject firePosition;

public AudioClip idleSound;
public AudioClip attackSound;

private GameObject target;

private CharacterController controller;				// Used to move the character

private bool isAggro;								// To tell if character is in aggro state
private bool goingLeft;
private bool goingRight;
/// <summary>
/// Starts true so a hunter wanders until it is given a target.
/// </summary>
private bool onPatrol				= true;
private float patrolCounter;
private bool canAttack;

private bool isScared;

private float gravity				= 1.0f;

private float goTime;
private float groundCounter;

private float randIdleCounter;

/// <summary>
/// goTime grows by this much per second, so a blend from oldVel to vel finishes in 1 / 4.0 = 0.25
/// seconds.
/// </summary>
private float transitionSpeed			= 4.0f;
private float canAtkCounter;

private Vector3 oldVel;
private Vector3 vel;

private float idleCounter;

private float origX;

private bool isFrozen;
private float frozenCounter;

private int saveNum;

private bool alreadyFrozen;

// Initialize the script
public void Start () {
	saveNum = PlayerPrefs.GetInt("saveNum");
	
	if(Network.isServer || Network.isClient){
		if(!GetComponent<NetworkView>().isMine){
			// Copies owned by another peer are disabled, so only the owner decides movement and
			// attacks.
			enabled = false;
		}
	}
	transform.parent = null;
	randIdleCounter = Random.Range(1.5f,6.0f);
	controller = (CharacterController)GetComponent(typeof(CharacterController));

	idleCounter = Random.Range(5.0f,10.0f);

	origX = transform.localScale.x;
}

public void Update() {

float distToTarget = 0;
int randomizeMove;

if(!isFrozen){
	// A destroyed target drops the hunter back to patrol, and the blend restarts from its current
	// velocity toward standing still.
	if(target == null && isAggro){
		isAggro = false;
		BroadcastMessage("endAggro");
		onPatrol = true;
		BroadcastMessage("outAggro", SendMessageOptions.DontRequireReceiver);
		oldVel = controller.velocity;
		vel = new Vector3(0,0,0);
		goTime = 0;
	}

	if(target != null && target.tag == "invisible"){
		isAggro = false;
		BroadcastMessage("endAggro");
		onPatrol = true;
	}

	if(target != null){
		distToTarget = Vector3.Distance(target.transform.position, transform.position);
	}

	// Pins z to 0.5 each frame, whatever depth the controller's movement produced.
	Vector3 position = transform.position;
	position.z = 0.5f;
	transform.position = position;

	if(onPatrol && !isAggro){
		patrolCounter -= Time.deltaTime;

		if(patrolCounter < 0){
			// The integer Random.Range excludes its upper bound, so values run 0 to 3; 2 and 3
			// both stand still, so half the picks are pauses and the rest split between walking
			// left or right at 3, each lasting 2 to 4 seconds.
			randomizeMove = Random.Range(0,4);
			if(randomizeMove == 0){
				goingLeft = true;
				goingRight = false;
				oldVel = controller.velocity;
				vel = new Vector3(-3, vel.y, 0);
				goTime = 0;
				patrolCounter = Random.Range(2.0f,4.0f);
			}
			if(randomizeMove == 1){
				goingLeft = false;
				goingRight = true;
				oldVel = controller.velocity;
				vel = new Vector3(3, vel.y, 0);
				goTime = 0;
				patrolCounter = Random.Range(2.0f,4.0f);

			}
			if(randomizeMove == 2 || randomizeMove == 3){
				goingLeft = false;
				goingRight = false;
				oldVel = controller.velocity;
				vel = new Vector3(0, vel.y, 0);
				goTime = 0;
				patrolCounter = Random.Range(2.0f,4.0f);
			}
			}
	}

	if(isAggro){
		// Beyond 9 units and not yet attacking, the hunter runs at runSpeed toward the target's
		// side; the flag pair keeps the blend from restarting every frame while the direction
		// stays the same.
		if(distToTarget > 9 && !canAttack && !isScared){
			if(target.transform.position.x > transform.position.x && !goingLeft){
				goingLeft = true;
				goingRight = false;
				oldVel = controller.velocity;
				vel = new Vector3(runSpeed,0,0);
				goTime = 0;
			}
			if(target.transform.position.x < transform.position.x && !goingRight){
				goingLeft = false;
				goingRight = true;
				oldVel = controller.velocity;
				vel = new Vector3(-runSpeed,0,0);
				goTime = 0;
			}
		}
	// Within 9 units it stops, flips its x scale to face the target, and the server mirrors the
	// flip on all peers.
	if(distToTarget < 9 && !isScared){
		if(!canAttack){
			canAttack = true;
			oldVel = controller.velocity;
			vel = new Vector3(0,0,0);
			goTime = 0;
		}

		if(target.transform.position.x < transform.position.x){
			if(transform.localScale.x != -origX){
				Vector3 scale = transform.localScale;
				scale.x = -origX;
				transform.localScale = scale;

				if(Network.isServer){
					GetComponent<NetworkView>().RPC("networkFaceLeft",RPCMode.All);
				}
			}
		}
		if(target.transform.position.x > transform.position.x){
			if(transform.localScale.x != origX){
				Vector3 scale = transform.localScale;
				scale.x = origX;
				transform.localScale = scale;

				if(Network.isServer){
					GetComponent<NetworkView>().RPC("networkFaceRight",RPCMode.All);
				}
			}
		}

		if(canAttack && !isScared){
			canAtkCounter += Time.deltaTime;

			// doAttack resets canAtkCounter before its first yield, so with the target held in
			// range an attack starts about every 2 seconds. Clients neither start nor relay it;
			// they receive it from the server's RPC.
			if(canAtkCounter > 2.0f){
				if(attackSound != null){
					GetComponent<AudioSource>().PlayOneShot(attackSound);
				}

				if(!Network.isServer && !Network.isClient){
					StartCoroutine(doAttack());
				}
				else if(Network.isServer){
					GetComponent<NetworkView>().RPC("doAttack",RPCMode.All);
				}
			}
		}
	}

	// Leaving the 9 unit range clears the flags so the chase branch can choose a direction again.
	if(distToTarget > 9 && canAttack){
		canAttack = false;
		goingLeft = false;
		goingRight = false;
	}

	}
}
else{
	// Frozen: horizontal speed is zeroed in both vel and oldVel, so the blend gives no sideways
	// motion, while vertical speed is kept so gravity still acts.
	oldVel = new Vector3(0,vel.y,0);
	vel = new Vector3(0,vel.y,0);

	frozenCounter -= Time.deltaTime;

	if(frozenCounter <= 0){
		isFrozen = false;
		goingLeft = false;
		goingRight = false;
	}
}

// Airborne, the fall speed grows by gravity every frame; grounded, a small -1 keeps the controller
// pressed into the ground so isGrounded stays true next frame.
if(!controller.isGrounded){
	vel.y -= gravity;
}
else{
	vel.y = -1;
}

goTime += Time.deltaTime * transitionSpeed;


// Lerp clamps goTime to 1; for example 0.125 s after a change goTime is 0.5 and the move is
// halfway between old and new velocity, and from 0.25 s on it is fully vel.
controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));

// With no target distToTarget stays 0, so this also runs then. The 1.0 reset follows doIdleSound's
// random delay, so while in range the sound repeats about every second.
if(distToTarget < 18){
	idleCounter -= Time.deltaTime;

	if(idleCounter < 0){
		doIdleSound();
		idleCounter = 1.0f;
	}
}

// A hunter more than 300 units from its target is removed.
if(distToTarget > 300){
	Destroy(gameObject);
}
}

/// <summary>
/// RPC receivers that set facing on each peer from the scale captured in Start.
/// </summary>
[RPC]
public void networkFaceLeft(){
	Vector3 scale = transform.localScale;
	scale.x = -origX;
	transform.localScale = scale;
}

[RPC]
public void networkFaceRight(){
	Vector3 scale = transform.localScale;
	scale.x = origX;
	transform.localScale = scale;
}

// Freezes the hunter; unless this is an Eskimo clone, its first freeze is
// counted toward the freeze achievement
public void gotFrozen(float amount){
	isFrozen = true;
	frozenCounter = amount;
	// alreadyFrozen makes each hunter count once, and the count is kept per save slot from
	// saveNum.
	if(transform.name != "Eskimo(Clone)" && !alreadyFrozen){
		alreadyFrozen = true;

		int hunterFreezeCount = PlayerPrefs.GetInt("hunterFreezeCount" + saveNum) + 1;
		PlayerPrefs.SetInt("hunterFreezeCount" + saveNum, hunterFreezeCount);

		if(hunterFreezeCount >= 5){
			checkFreezeAchieve();
		}
	}
}

public void checkFreezeAchieve(){
	// The putEmOnIce flag lets the achievement fire once; it is set even when no
	// achievementManager object is found.
	int putEmOnIce = PlayerPrefs.GetInt("putEmOnIce");
	if(putEmOnIce == 0){
		GameObject achieveObj = GameObject.Find("achievementManager");
		if(achieveObj != null)
		{
			achieveObj.SendMessage("completedAchievement", "putEmOnIce");
		}

		PlayerPrefs.SetInt("putEmOnIce",1);
	}
}

[RPC]
public IEnumerator doAttack(){
	canAtkCounter = 0;
	if(!Network.isServer){
		BroadcastMessage("groundAttack", SendMessageOptions.DontRequireReceiver);
	}
	else{
		GetComponent<NetworkView>().RPC("groundAttack",RPCMode.All);
	}

	yield return new WaitForSeconds(0.5f);

	// The target can be gone after the wait, in which case no bullet is fired.
	if(target != null){
		GameObject bulletPrefab = null;
		if(!Network.isServer && !Network.isClient){
			bulletPrefab = (GameObject)Instantiate(bullet, firePosition.transform.position, Quaternion.Euler(0,0,0));
		}
		else if(Network.isServer){
			bulletPrefab = (GameObject)Network.Instantiate(bullet, firePosition.transform.position, Quaternion.Euler(0,0,0),0);
		}

		float xVel;
		if(target.transform.position.x > transform.position.x){
			xVel = 40;
		}
		else{
			xVel = -40;
		}

		if(bulletPrefab != null){
			bulletPrefab.transform.GetComponent<Rigidbody>().velocity = new Vector3(xVel, 0, 0);
		}
	}
}

public void doIdleSound() {
	idleCounter = Random.Range(5.0f,10.0f);
	if(idleSound != null){
		GetComponent<AudioSource>().PlayOneShot(idleSound);
	}
}

// Sets a new target to follow, the SendMessage will broadcast the statement
// in the entire hierarchy, regardless
public void newTarget(GameObject other){
	// Only a first target is taken; while aggro, further calls are ignored.
	if(!isAggro){
		target = other;
		Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>()); // ignores the collision between your player controller's collider and the enemy (no more snapback)
		BroadcastMessage("startAggro", other);
		isAggro = true;
		onPatrol = false;
		BroadcastMessage("inAggro", SendMessageOptions.DontRequireReceiver);
		goingLeft = false;
		goingRight = false;

	}
}

// Bounces the character up when it lands on top of a bouncy object
public void OnTriggerEnter (Collider other) {
	if(other.tag == "bouncy"){
			// Counts only a landing from above: the hunter must be higher than the object's centre
			// plus half its y scale. goTime 1 applies the upward 30 at once instead of blending.
			if(transform.position.y > other.transform.position.y + other.transform.localScale.y/2){
				vel.y = 30;
				goTime = 1.0f;
			}
	}
}

[RPC]
public void networkTarget(){
	hitByTarget(GameObject.Find("Player-new(Clone)"));
}

// Sets a new target to follow, the SendMessage will broadcast the statement
// in the entire hierarchy, regardless
public void hitByTarget(GameObject other){
	// Unlike newTarget, this replaces any current target; collision is ignored only when both
	// colliders are enabled, since notMine is simply true.
	bool notMine = true;

	target = other;
	
	if(other.GetComponent<Collider>().enabled == notMine && GetComponent<Collider>().enabled == notMine){
			Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>()); // ignores the collision between your player controller's collider and the enemy (no more snapback)
	}

	isAggro = true;
	BroadcastMessage("startAggro", other);

	onPatrol = false;

	goingLeft = false;
	goingRight = false;
}

/// <summary>
/// Knockback speed is two thirds of runSpeed but at least 6: runSpeed 6 gives 4, raised to 6, and
/// runSpeed 12 gives 8. It pushes toward negative x with upward 6, applied at once, and after 0.25
/// s blends back toward no horizontal motion.
/// </summary>
public IEnumerator hitFromLeft(){
	oldVel = new Vector3(0,0,0);

	float hitSpeed = runSpeed/3 * 2;

	if(hitSpeed < 6){
		hitSpeed = 6;
	}

	vel = new Vector3(-hitSpeed,6,0);

	goTime = 1.0f;

	yield return new WaitForSeconds(0.25f);
	
	oldVel = controller.velocity;
	vel = new Vector3(0,vel.y,0);
	goTime = 0;
	
	goingLeft = false;
	goingRight = false;
}

/// <summary>
/// Same as hitFromLeft but pushes toward positive x.
/// </summary>
public IEnumerator hitFromRight(){
	oldVel = new Vector3(0,0,0);

	float hitSpeed = runSpeed/3 * 2;
	
	if(hitSpeed < 6){
		hitSpeed = 6;
	}
	vel = new Vector3(hitSpeed,6,0);

	goTime = 1.0f;
	
	yield return new WaitForSeconds(0.25f);

	oldVel = controller.velocity;
	vel = new Vector3(0,vel.y,0);
	goTime = 0;
	goingLeft = false;
	goingRight = false;
}
}
