/*
 * Moves a fish-like enemy with a CharacterController. It drifts at random until newTarget gives it
 * a target, then chases along x and y in water and lunges through doAttack. Motion blends oldVel
 * toward vel by goTime × transSpeed. Out of water, gravity builds in vel.y and only x is blended.
 * Triggers on a collider named underwater switch inWater and notify the animator.
 */
using UnityEngine;
using System.Collections;

public class piranhaBehavior : MonoBehaviour {
public float speed = 5;
public bool horizontalAttack;
public float attackSpeed = 10; 
public float transSpeed = 2; 
public bool isFriendly;

private GameObject target;
private CharacterController controller;
private bool isAggro;
private bool inWater;
private Vector3 vel;
private Vector3 oldVel;
private bool goingUp, goingDown, goingLeft, goingRight;
private bool isAttacking;
private float attackCounter;
private float goTime;
private float origX;
private float origTrans;
private RaycastHit hit;
private float idleCounter = 1;
private Vector3 idleDir;

	// Use this for initialization
	public virtual void Start () {
	controller = (CharacterController)GetComponent(typeof(CharacterController));
	// The original x scale is stored so the sprite can be mirrored by flipping its sign with the
	// direction of travel.
	origX = transform.localScale.x;
	// origTrans is restored after each lunge and on entering water; until then the inspector's
	// transSpeed applies.
	origTrans = Random.Range(2f,3.5f);
	speed = Random.Range(speed - 1, speed + 1);
	
	if(isFriendly)
	transform.tag = "Friendly";
	}
		
	
	public virtual void Update () {

		if (!Physics.Raycast(transform.position, -transform.up, out hit))
		Destroy(gameObject);

		// Out of water, vel.y drops 50 per second, so after 0.2 s it reaches -10.
		if(!inWater)
		vel.y = vel.y - 50 * Time.deltaTime;

	

		if(controller.velocity.x < 0)
		{Vector3 scale = transform.localScale;
		scale.x = -origX;
		transform.localScale = scale;}

		if(controller.velocity.x > 0)
		{Vector3 scale = transform.localScale;
		scale.x = origX;
		transform.localScale = scale;}

	 if(isAggro)
	 {
		 if(!isAttacking)
		 if(inWater)
		 {
		 // The going flags mean vel and the blend restart only when a chase direction changes.
		 if(target.transform.position.x < transform.position.x)
		 if(!goingLeft)
		 {goingLeft = true;
		 goingRight = false;
		 vel = new Vector3(-speed, vel.y, 0);
		 oldVel = controller.velocity;
		 goTime = 0;}

		 if(target.transform.position.x > transform.position.x)
		 if(!goingRight)
		 {goingLeft = false;
		 goingRight = true;
		 vel = new Vector3(speed, vel.y, 0);
		 oldVel = controller.velocity;
		 goTime = 0;}

			 if(inWater == true)
			{
			 if(target.transform.position.y > transform.position.y)
			 if(!goingUp)
			 {goingUp = true;
			 goingDown = false;
			 // Vertical chase speed is two thirds of speed, so 6 gives 4.
			 vel = new Vector3(vel.x, speed/3 * 2, 0);
			 oldVel = controller.velocity;
			 goTime = 0;}

			 if(target.transform.position.y < transform.position.y)
			 if(!goingDown)
			 {goingUp = false;
			 goingDown = true;
			 vel = new Vector3(vel.x, -(speed/3) * 2, 0);
			 oldVel = controller.velocity;
			 goTime = 0;}
		 	}
		 }

		// A lunge needs the target within 5 units, not more than 1 unit below, the fish in water,
		// and more than 1.5 s since the last one.
		float targetDistance = Vector3.Distance(target.transform.position, transform.position);	
		attackCounter += Time.deltaTime;
		if(targetDistance < 5)
			if(target.transform.position.y > transform.position.y - 1)
			if(inWater == true)
			if(attackCounter > 1.5f)
			{isAttacking = true;
			StartCoroutine(doAttack());
			attackCounter = 0;}

	}else{

		// When idle, the fish picks a new drift every 1–3 s, up to ±3 on x and ±1 on y.
		idleCounter -= Time.deltaTime;
		if(idleCounter <= 0)
		{
			oldVel = controller.velocity;
			vel = new Vector3(Random.Range(-3f,3f), Random.Range(-1f,1f), 0);
			idleCounter = Random.Range(1f,3f);
		}
	}
		
		goTime += Time.deltaTime * transSpeed;
		if(inWater)
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime,vel * Time.deltaTime, goTime));
		else
		controller.Move(new Vector3(Mathf.Lerp(oldVel.x * Time.deltaTime,vel.x * Time.deltaTime, goTime), vel.y * Time.deltaTime, 0));


	}

	public virtual IEnumerator doAttack(){
		// The lunge velocity goes into oldVel and vel is zeroed, so the fish starts at full speed
		// and eases to rest. transSpeed is cut to a third, so origTrans 3 gives a 1 s fade.
		Vector3 dir = new Vector3();
		if(horizontalAttack == false){
		dir = (target.transform.position - transform.position).normalized;
		dir *= (attackSpeed - 1);
		}else{
			if(target.transform.position.x > transform.position.x)
			dir = new Vector3(attackSpeed, 0, 0);
			else
			dir = new Vector3(-attackSpeed, 0, 0);
		}

		oldVel = dir;
		vel = new Vector3(0,0,0);
		goTime = 0;
		transSpeed = origTrans/3;
		BroadcastMessage("doingAttack",SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(1);
		isAttacking = false;
		transSpeed = origTrans;
}
	[RPC]
	public virtual void networkTarget(){
		// The target is found by the object name Player-new(Clone).
		newTarget(GameObject.Find("Player-new(Clone)"));
	}
	
	public virtual void newTarget(GameObject other){

		if(!isFriendly)
		if(other.tag == "invisible" || other.tag == "Player"){
		target = other;
		isAggro = true;
		BroadcastMessage("startAggro",other);
		}

	}

	public virtual void OnTriggerEnter(Collider other) {
		if(other.name == "underwater")
		{
			inWater = true;
			// Entering water starts the blend from the current x velocity and a downward speed of
			// 5, and cancels any lunge.
			oldVel = new Vector3(controller.velocity.x, -5, 0);
			vel = new Vector3(0,0,0);
			goTime = 0;
			isAttacking = false;
			transSpeed = origTrans;
			BroadcastMessage("canSwim",SendMessageOptions.DontRequireReceiver);
		}
	} 

	public virtual void OnTriggerExit(Collider other) {
		if(other.name == "underwater")
		{
			inWater = false;
			// goingUp is cleared so that when the fish re-enters the water it has to pick its vertical
			// direction again from the target.
			goingUp = false;
			goingDown = false;
			BroadcastMessage("cantSwim",SendMessageOptions.DontRequireReceiver);
			// Out of water only oldVel.x is blended, while vertical motion restarts from zero
			// under gravity.
			oldVel = new Vector3(0, -5, 0);
			vel = new Vector3(0,0,0);
			goTime = 0;
		}
	} 
}
