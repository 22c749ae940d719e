/*
 * Runs an enemy bird's behaviour: it waits at its spawn point, turns aggressive near the player
 * during the allowed half of the day, climbs above the player, wanders sideways, dives, and flies
 * home after attackTimes dives. Only the peer owning the NetworkView runs it. Every movement
 * change copies the current controller velocity into oldMove, sets newMove and zeroes goTime, and
 * the end of Update blends between the two. The flags isAggro, isAttacking, wander, goHome and
 * isHome are shared with the trigger callbacks and the freezeAggro coroutine, while
 * healthOn/healthOff broadcasts mark the start and end of an encounter.
 */
using UnityEngine;
using System.Collections;

public class owlBehavior: MonoBehaviour {

//Targetting
	private GameObject target;
	private CharacterController controller;
	private bool isAggro;
	private bool isAttacking;
	private bool wander;
	private Vector3 targetPosition;
	private bool goHome;
	private bool isHome = true;

	public float flightSpeed = 7; //At full on movement
	public float diveSpeed = 16; //At full on movement
	public float transitionSpeed = 1; // 0 to 1 representing 0% to 100% speed adjustments
	private Vector3 oldMove;
	private Vector3 newMove;
	private Vector3 origPos;
	private Vector3 dir; //Used for attacking
	private float goTime;
	private float turnSpeed = 1;

	private float randTime;
	private int randDur;
	private float counter;

	private int attackCounter; //How many times the bird attacks before retreat
	public int attackTimes = 1; //To be set on inspector
	private float goHomeCounter; //When the bird gets bored
	private float idleCounter;

//Aggressiveness
	private bool canAggro = true; //Used to determine if the owl can aggro during that daytime
	public bool attackDay;
	public bool attackNight;
		/// <summary>
		/// Starting at 5 makes Update read the time of day on its first frame, then again every 5
		/// s.
		/// </summary>
		private float timeCounter = 5; //Used to check ever so often as to improve framerate efficiency
		private float currentTime;
		private int saveNum;
//Stats
	public int attackPower = 1;
	public GameObject bloodAnimation;
	public AudioClip idleSound;
	public AudioClip attackSound;


	// Use this for initialization
	public virtual void Start () {
		if (Network.isServer || Network.isClient)
		{
			if (!GetComponent<NetworkView>().isMine)
			enabled = false;
		}

		saveNum = PlayerPrefs.GetInt("saveNum");
		transform.parent = null;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		origPos = transform.position;
		attackCounter = attackTimes;
		// Each bird's speeds are jittered by up to ±1.5 so a group does not move in lockstep.
		flightSpeed = flightSpeed + Random.Range(-1.5f, 1.5f);
		diveSpeed = diveSpeed + Random.Range(-1.5f, 1.5f);
		target = GameObject.FindGameObjectWithTag("Player");
		// Collision with the player is ignored, so contact is handled by the trigger callbacks
		// instead of the controller being blocked.
		if (target != null)
		Physics.IgnoreCollision(target.GetComponent<Collider>(), GetComponent<Collider>());

		idleCounter = Random.Range(3f,10f);
	}
	public virtual void findPlayer(){
		target = GameObject.FindGameObjectWithTag("Player");

	}


	// Update is called once per frame

	public virtual void Update () {
		float owlDiff = 0;
		timeCounter += Time.deltaTime;
		if(timeCounter > 5){
		// The stored hour for this save slot is divided by 24, so 18 gives 0.75, which falls in
		// the half governed by attackNight. Values of exactly 0 or 0.5 leave canAggro unchanged.
		currentTime = PlayerPrefs.GetFloat("startTime" + saveNum)/24;
		timeCounter = 0;
		}

		if(attackDay){
			if(currentTime > 0 && currentTime < 0.5f)
			canAggro = true;
			 
		}else if(currentTime > 0 && currentTime < 0.5f)
		canAggro = false;

		if(attackNight){
			if(currentTime > 0.5f && currentTime < 1)
			canAggro = true;
			
		}else if(currentTime > 0.5f && currentTime < 1)
		canAggro = false;

		if(target == null)
		findPlayer();

		if(target != null)
		owlDiff = Vector3.Distance(transform.position, target.transform.position);

		// Aggro starts when the player is within 10 units and the bird is at home, and the first
		// phase is a 1–3 s wander.
		if(canAggro && target != null)
		if(owlDiff < 10 && !isAggro && isHome == true)
		if(target.transform.tag == "Player"){
			attackCounter = attackTimes;
			BroadcastMessage("healthOn",SendMessageOptions.DontRequireReceiver);
			goHomeCounter = 0;
			isAggro = true;
			wander = true;
			randTime = Random.Range(1f,3f);
			isHome = false;
		}

		// If the target no longer carries the Player tag, the bird gives up and heads home.
		if(isAggro == true && target.transform.tag != "Player")
		{
			isAggro = false;
			goHome = true;
		}

	if(isAggro == true)
	{
		if(isAttacking == false)
		{
			// The bird only wanders or dives while more than 4 units above the target; otherwise
			// the else branch climbs straight up at flightSpeed.
			if(transform.position.y - target.transform.position.y > 4)
			{
				if(attackCounter <= 0 && goHome == false)
				{
				isAttacking = false;
				isAggro = false;
				goHome = true;
				oldMove = controller.velocity;
				goTime = 0;
				}

				if(wander == false)
				{
					float i = transform.position.x - target.transform.position.x;

					// Within 6 units horizontally, the target's current position is captured and a
					// dive begins. Otherwise the bird flies toward the player's side at 1.5 ×
					// flightSpeed. For example, i < 0 means the bird is left of the player, so it
					// moves right.
					if(i > -6 && i < 6 && attackCounter > 0)
					{targetPosition = target.transform.position;
					isAttacking = true;}
					else{
							if(i < 0)
							if(newMove != new Vector3(flightSpeed, 0,0))
								{oldMove = controller.velocity;
								newMove = new Vector3(flightSpeed * 1.5f, 0,0);
								goTime = 0;
								turnSpeed = 2;
								}

							if(i > 0)
							if(newMove != new Vector3(-flightSpeed, 0,0))
								{oldMove = controller.velocity;
								newMove = new Vector3(-flightSpeed * 1.5f, 0,0);
								goTime = 0;
								turnSpeed = 2;
								}
					}

				}else{
					// While wandering, randDur 0 flies right and 1 flies left until counter
					// exceeds randTime.
					counter += Time.deltaTime;
					if(randDur == 0)
					if(newMove != new Vector3(flightSpeed * 1.5f, 0,0))
					{
					oldMove = controller.velocity;
					newMove = new Vector3(flightSpeed * 1.5f, 0,0);
					goTime = 0;
					}

					if(randDur == 1)
					if(newMove != new Vector3(-flightSpeed * 1.5f, 0,0))
					{
					oldMove = controller.velocity;
					newMove = new Vector3(-flightSpeed * 1.5f, 0,0);
					goTime = 0;
					}

					if(counter > randTime)
					wander = false;

				}

			}else
			if(newMove != new Vector3(0,flightSpeed,0)){
			oldMove = controller.velocity;
			newMove = new Vector3(0,flightSpeed,0);
			goTime = 0;
			turnSpeed = 0.8f;
			}
		
		}

		// dir is recomputed toward the captured targetPosition, and newMove then equals dir *
		// diveSpeed, so this block sets up each dive once. A turnSpeed of 6 completes the blend in
		// about 1/6 s when transitionSpeed is 1.
		if(isAttacking == true && newMove != dir * diveSpeed)
		{
			if(attackSound != null)
			GetComponent<AudioSource>().PlayOneShot(attackSound);
			dir = (targetPosition - transform.position).normalized;	
			oldMove = controller.velocity;
			newMove = dir * diveSpeed;
			turnSpeed = 6;
			goTime = 0;
		}

		// A dive that carries the bird below the target's height counts as one attack, and a fresh
		// wander direction and duration are picked.
		if(isAttacking == true)
		if(transform.position.y < target.transform.position.y)
		{
		attackCounter -= 1;
		isAttacking = false;
		wander = false;
		randTime = Random.Range(1f,3f);
		// The integer overload of Random.Range excludes the upper bound, so this yields 0 or 1.
		randDur = Random.Range(0,2); //Post decimal point
		counter = 0;
		}
	}
	else if(goHome == true)
	{goHomeCounter += Time.deltaTime;
	}

	// newMove is overwritten every frame toward origPos. The trip ends within 0.1 units, or after
	// goHomeCounter exceeds 8 s, which only counts while not aggressive.
	if(goHome == true)
	{
		float homeDiff = Vector3.Distance(transform.position, origPos);	
		dir = (origPos - transform.position).normalized;
		newMove = dir * flightSpeed;

		if (homeDiff < 0.1f || goHomeCounter > 8)
		{
		isAggro = false;
		newMove = new Vector3(0,0,0);
		oldMove = new Vector3(0,0,0);
		controller.Move(newMove);
		goHome = false;
		isHome = true;
		BroadcastMessage("healthOff",SendMessageOptions.DontRequireReceiver);
		}
	}

	goTime += Time.deltaTime * transitionSpeed;
	// Vector3.Lerp clamps t to 0..1, so with transitionSpeed 1 and turnSpeed 2 the move is pure
	// newMove after 0.5 s.
	controller.Move(Vector3.Lerp(oldMove * Time.deltaTime,newMove * Time.deltaTime, goTime * turnSpeed));

		// Within 16 units, idleCounter counts down. doIdleSound then resets it to 3–10 s, which
		// replaces the 1 assigned just before.
		if(owlDiff < 16)
		{
			idleCounter -= Time.deltaTime;
			if(idleCounter < 0){
				idleCounter = 1;
				doIdleSound();
			}
		}

		if(owlDiff > 300)
		Destroy(gameObject);

}

	[RPC]
	public virtual void networkTarget(){
	}

	/// <summary>
	/// This enters the same aggro state as the distance check in Update, but it matches the
	/// collider's name rather than its tag.
	/// </summary>
	public virtual void OnTriggerStay(Collider other) {
		if(canAggro)
		if(other.name == "Player")
		{
		if(!isAggro)
		if(isHome == true){
			attackCounter = attackTimes;
			BroadcastMessage("healthOn",SendMessageOptions.DontRequireReceiver);
			goHomeCounter = 0;
			isAggro = true;
			wander = true;
			randTime = Random.Range(1f,3f);
			isHome = false;}
		} 
	}

	/// <summary>
	/// A dive that touches the player costs one attack. Damage goes through a buffered
	/// networkDamage RPC when networked, or an OnDamage broadcast offline. The bird then launches
	/// from rest at (±6, 6), with the x sign following the side the target is on.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other) {
		if(other.tag == "Player")
		if(isAttacking == true)
		{
			attackCounter--;
			isAggro = false;
			StartCoroutine(freezeAggro());
			isAttacking = false;
			wander = false;

			if (Network.isServer || Network.isClient)
			{
				other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.AllBuffered, other.GetComponent<NetworkView>().isMine, attackPower);
			}else{
				other.BroadcastMessage("OnDamage", attackPower,SendMessageOptions.DontRequireReceiver);
			}
			Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0,0,0));

			randTime = Random.Range(1f,3f);
			randDur = Random.Range(0,2); //Post decimal point
			counter = 0;
			controller.Move(new Vector3(0,0,0));

		if(target.transform.position.x > transform.position.x)
		{
		newMove = new Vector3(6,6,0);
		oldMove = new Vector3(0,0,0);
		}else{
		newMove = new Vector3(-6,6,0);
		oldMove = new Vector3(0,0,0);
		}
		}
	}

	/// <summary>
	/// Aggro is restored after half a second only if canAggro still holds; until then neither the
	/// aggro nor the go-home branch runs.
	/// </summary>
	public virtual IEnumerator freezeAggro(){
		yield return new WaitForSeconds(0.5f);
		if(canAggro)
		isAggro = true;

	}

	public virtual void doIdleSound(){
		if(idleSound != null)
		GetComponent<AudioSource>().PlayOneShot(idleSound);
		
		idleCounter = Random.Range(3f,10f);
	}

	/// <summary>
	/// canAggro is cleared and the bird is sent home with its give-up timer restarted.
	/// </summary>
	public virtual void birdTame(){
		canAggro = false;
		goHome = true;
		goHomeCounter = 0;
	}

}
