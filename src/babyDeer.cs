/*
 * Drives a companion deer that wanders, runs after the player, hops obstacles, swims, eats food to
 * grow, and reports the block it stands on for saving. Update moves the CharacterController by
 * blending oldVel toward vel with Mathf.Lerp over goTime, so each behaviour change just sets vel,
 * copies the current velocity into oldVel and resets goTime. While the player is inside its
 * trigger, input toggles sitting, which zeroes horizontal motion. The water trigger sets
 * underwaterHeight to 3.5, which divides walking speed, running speed, jump height and gravity.
 * Block ids arrive through receiveId and are written to PlayerPrefs by setBlock and setDeathId.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class babyDeer : MonoBehaviour {
	
	/// <summary>
	/// Vertical speed given on a jump, divided by underwaterHeight: 14 on land, 14 / 3.5 = 4 in
	/// water.
	/// </summary>
	public float jumpHeight = 14;
	public float runSpeed = 9.0f;
	public float walkSpeed = 3.0f;
	public GameObject splash;
	
	private RaycastHit ray;
	private CharacterController controller;
	private GameObject target;
	private bool onPatrol = true;
	private bool isAggro;
	private bool dir;
	private bool isClose;
	private float gravity = 1.0f;
	private float transSpeed = 3.0f;
	
	/// <summary>
	/// Lerp factor from oldVel to vel; Mathf.Lerp clamps it, so one second after a reset the deer
	/// moves at vel.
	/// </summary>
	private float goTime;
	/// <summary>
	/// Seconds until the next random patrol choice.
	/// </summary>
	private float patrolCounter = 0.5f;
	private float jumpCounter;
	/// <summary>
	/// Consecutive idle choices; doIdle is broadcast only when it reaches exactly 2.
	/// </summary>
	private int idleCount;
	
	private Vector3 oldVel;
	private Vector3 vel;
	
	private Vector3 origPos;
	private float origX;
	private float playerX;
	
	private int myId;
	private float checkIdCounter;
	
	private RaycastHit rayRight;
	private RaycastHit rayLeft; 
	private RaycastHit rayDown;
	
	private bool canMove = true;
	private float groundCounter;
	
	private bool isSitting;
	private bool playerHere;
	/// <summary>
	/// Stick latch: a held stick toggles sitting once until all vertical axes return to zero or
	/// below.
	/// </summary>
	private bool canDown = true;
	
	private int saveNum;
	private int foodCount;
	private int babyType;
	
	/// <summary>
	/// 1 on land and 3.5 in water; used as a divisor for speeds, jumps and gravity.
	/// </summary>
	private float underwaterHeight = 1.0f;
	private bool inWater;
	private float waterJumpCounter;
	
	/// <summary>
	/// Blocks repeated touch toggles until no finger is down or a finger is outside the middle
	/// band.
	/// </summary>
	private bool mobilePressed;
	
	
	
	public void Awake (){
		saveNum = PlayerPrefs.GetInt("saveNum");
		var familyMan = PlayerPrefs.GetInt("familyMan");
		// Until the familyMan flag is set, every spawned baby raises the per-save counter; at 5
		// the achievement is sent and the flag stops further counting.
		if (familyMan == 0){
			PlayerPrefs.SetInt("babyDeerCount" + saveNum, PlayerPrefs.GetInt("babyDeerCount" + saveNum)+1);
			if (PlayerPrefs.GetInt("babyDeerCount" + saveNum) >= 5){
				var achieveManager = GameObject.Find("achievementManager");
				if (achieveManager != null){
					achieveManager.SendMessage("completedAchievement", "familyMan");
				} 
				PlayerPrefs.SetInt("familyMan", 1);
			}
		}
		transform.name = "babyDeer";
		//ignore collision with other friendly creatures
		var otherCats = GameObject.FindGameObjectsWithTag("Friendly");
		for (var i = 0; i<otherCats.Length; i++){
			// Only ignores collisions if this object has a collider, and skips itself.
			if(transform.GetComponent(typeof(Collider)) && otherCats[i].transform != transform){
				Physics.IgnoreCollision(otherCats[i].GetComponent<Collider>(), GetComponent<Collider>());
			}
		}
		target = GameObject.FindGameObjectWithTag("Player");
		if (target != null){
			// The first movement drifts toward the player: vel starts at zero and goTime at 0, so
			// the deer moves at 4 units/s toward the player, easing to rest over one second.
			if (target.transform.position.x > transform.position.x){
				oldVel.x = 4;
			} else {
				oldVel.x = -4;
			}
		}
		Physics.IgnoreCollision(target.GetComponent<Collider>(), GetComponent<Collider>()); 
		controller =  GetComponent(typeof(CharacterController)) as CharacterController;
		origPos = transform.position;
		// Stored so facing flips can use plus or minus origX without losing the scale's size.
		origX = transform.localScale.x;
		getBlockId();
	}
	
	public void Update (){
		//initial key input for sitting/standing
		if (playerHere){
			// && binds tighter than ||, so key1down and joystick button 6 toggle without the
			// canDown latch, while the three sticks need it and a push above 0.75.
			if (Input.GetButtonDown("key1down")|| Input.GetAxis("p1vertical") > 0.75f && canDown ||Input.GetAxis("win-dpad-vert") > 0.75f && canDown || Input.GetAxis("lin-dpad-vert") > 0.75f && canDown || Input.GetKeyDown(KeyCode.Joystick1Button6)){
				if (!isSitting){
					canDown = false;
					isSitting = true;
					BroadcastMessage("sitDown");
				} else {
					canDown = false;
					isSitting = false;
					BroadcastMessage("standUp");
				}
			} 
			if (Input.GetAxis("p1vertical") <= 0 && Input.GetAxis("win-dpad-vert") <= 0 && Input.GetAxis("lin-dpad-vert") <= 0){
				canDown = true;
			}
			
			//Mobile touch inputs.
				if (Input.touchCount > 0){
					if (!mobilePressed){
					foreach (Touch touch in Input.touches){
						if (touch.position.x > Screen.width/3 && touch.position.x < Screen.width/3*2){
							if (touch.phase == TouchPhase.Ended){
								mobilePressed = true;
								if (!isSitting){
									canDown = false;
									isSitting = true;
									BroadcastMessage("sitDown");
								} else {
									canDown = false;
									isSitting = false;
									BroadcastMessage("standUp");
								}
							}
						} else {
							mobilePressed = false;
						}
					}
				}
			} else {
				mobilePressed = false;
			}
		}
		
		
		//Change direction
		if (controller.velocity.x < 0){
			Vector3 scale = transform.localScale;
			scale.x = -origX;
			transform.localScale = scale;
			Vector3 splashScale = splash.transform.localScale;
			splashScale.x = -1;
			splash.transform.localScale = splashScale;
		}
		if (controller.velocity.x > 0){
			Vector3 scale = transform.localScale;
			scale.x = origX;
			transform.localScale = scale;
			Vector3 splashScale = splash.transform.localScale;
			splashScale.x = 1;
			splash.transform.localScale = splashScale;
		}
		
		float playerDist = Vector3.Distance(target.transform.position, transform.position);
		
			// Pins z to 0.5 every frame, keeping the deer on the 2D plane.
			Vector3 pos = transform.position;
			pos.z = 0.5f;
			transform.position = pos;
			if (!isSitting){
			//Patrol
				if (onPatrol){
					patrolCounter -= Time.deltaTime;
					if (patrolCounter < 0){
						// Integer range 0 to 4: 0 walks left, 1 walks right, 2 to 4 idle, so
						// idling is picked 3 times in 5 and waits longer.
						var randomNum = Random.Range(0,5);
						patrolCounter = Random.Range(1.0f, 3.0f);
						//Pick random pos in patrol area
						if (randomNum == 0){
							idleCount = 0;
							dir = false;
							oldVel = controller.velocity;
							// Walking speed shrinks in water, for example -4 / 3.5 ≈ -1.14.
							vel = new Vector3(-4 / underwaterHeight, vel.y, 0);
							goTime = 0; 
						}
						if (randomNum == 1){
							idleCount = 0;
							dir = true;
							oldVel = controller.velocity;
							vel = new Vector3(4 / underwaterHeight, vel.y, 0);
							goTime = 0;
						}
						if (randomNum >= 2){
							idleCount++;
							patrolCounter = Random.Range(1.5f, 4.0f);
							oldVel = controller.velocity;
							vel = new Vector3(0 / underwaterHeight, vel.y, 0);
							goTime = 0;
							if (idleCount == 2){
							BroadcastMessage("doIdle", SendMessageOptions.DontRequireReceiver);
							}
						}
					}
				}
				
				//Check distance to player to decide if it should be aggro or not
				if (!isAggro && playerDist < 15){
					dir = true;
					onPatrol = false;
					isAggro = true;
					if (target.transform.position.x > transform.position.x && dir == true){
						dir = false;
					} else {
						dir = true;
					}
				}
				// With both flags off, neither patrol nor attack issues new moves, so the last vel
				// is kept until the player comes within 15 again.
				if (isAggro && playerDist > 16){
					onPatrol = false;
					isAggro = false;
				}
				
				if (isAggro && canMove){
					//Aggro behaviour, attack
					//Check player direction to turn the right way
					if (controller.velocity.x == 0){
						if (target.transform.position.x > transform.position.x){
							if (transform.localScale.x != origX){
								Vector3 scale = transform.localScale;
								scale.x = origX;
								transform.localScale = scale;
							}
						}
						if (target.transform.position.x < transform.position.x){
							if (transform.localScale.x != -origX){
								Vector3 scale = transform.localScale;
								scale.x = -origX;
								transform.localScale = scale;
							}
						}
					}
					//attack
					if (target.transform.position.x < transform.position.x && dir == true && isClose == false){
						dir = false;
						oldVel = controller.velocity;
						vel = new Vector3(-runSpeed/ underwaterHeight, vel.y, 0);
						goTime = 0; 
					}
					if (target.transform.position.x > transform.position.x && dir == false && isClose == false){
						dir = true;
						oldVel = controller.velocity;
						vel = new Vector3(runSpeed/ underwaterHeight, vel.y, 0);
						goTime = 0;
					}
					// Inside 5 it stops and falls back to patrol wandering beside the player; only
					// beyond 6 does it run again, with dir set opposite so the checks above fire.
					if (playerDist < 5 && isClose == false){
						onPatrol = true;
						isClose = true;
						oldVel = controller.velocity;
						vel = new Vector3(0, vel.y, 0);
						goTime = 0;
					}
					if (playerDist > 6 && isClose == true){
						isClose = false;
						onPatrol = false;
						if (target.transform.position.x < transform.position.x){
							dir = true;
						} else {
							dir = false;
						}
					}
					// Within 2.5 units any patrol move is cancelled every frame.
					if (playerDist < 2.5 && onPatrol == true){
						oldVel = controller.velocity;
						vel = new Vector3(0, vel.y, 0);
						goTime = 0;
					}
				} 
			} else {
			// Zeroing both Lerp ends makes horizontal motion zero at any goTime.
			vel.x = 0;
			oldVel.x = 0;
		
		}
				
			// Beyond 20 units the deer does not move at all, vertical motion included, and stops
			// polling its block.
			if (playerDist < 20){
				goTime += Time.deltaTime; 
			 	// Example: oldVel.x 0, vel.x 9, goTime 0.5 gives 4.5 units/s horizontally this
			 	// frame.
			 	controller.Move (new Vector3(Mathf.Lerp(oldVel.x*Time.deltaTime, vel.x*Time.deltaTime, goTime), vel.y *Time.deltaTime, 0));
			 	checkIdCounter += Time.deltaTime;
			 	if (checkIdCounter > 1.0f){
			 		checkIdCounter = 0;
			 		getBlockId();
			 	}
			}
			 
			//Jump
			jumpCounter -= Time.deltaTime;
		if (!isSitting){
		 	// Jumps need the ground and a 1.5 s cooldown; this forward ray jumps at non-trigger
		 	// obstacles within 6 when moving faster than 10, or at any obstacle within 0.75 when
		 	// the player is more than 5 away.
		 	if (dir && Physics.Raycast (transform.position, transform.right, out rayRight)){
		 			if (rayRight.distance < 6 && controller.velocity.x > 10 && rayRight.transform.tag != "Player" && rayRight.transform.tag != "invisible"  && rayRight.transform.tag != "Food" && rayRight.collider.isTrigger == false){
		 				
		 				if (controller.isGrounded && jumpCounter <= 0){
			 				vel.y = jumpHeight/ underwaterHeight;
			 				jumpCounter = 1.5f;
			 			}
			 		} 
			 		// A forest fire clone ahead also triggers a jump, here only while moving left
			 		// faster than 10.
			 		if (rayRight.distance < 6 && controller.velocity.x < -10 && rayRight.transform.name == "forestfireSingle(Clone)"){
		 				if (controller.isGrounded && jumpCounter <= 0){
			 				vel.y = jumpHeight/ underwaterHeight;
			 				jumpCounter = 1.5f;
			 			}
			 		}
		 			if (rayRight.distance < 0.75f && playerDist > 5 && rayRight.transform.tag != "Player" && rayRight.transform.tag != "invisible" && rayRight.transform.tag != "Food" && rayRight.collider.isTrigger == false || rayRight.distance < 0.75f && playerDist > 5 && rayRight.transform.name == "forestfireSingle(Clone)"){
		 				if (controller.isGrounded && jumpCounter <= 0){
			 				vel.y = jumpHeight/ underwaterHeight;
			 				jumpCounter = 1.5f;
			 			}
		 			}
		 	} 
		 	// Mirror of the right-hand checks along -transform.right when facing left.
		 	if (!dir && Physics.Raycast (transform.position, -transform.right, out rayLeft)){
		 		if (rayLeft.distance < 6 && controller.velocity.x < -10 && rayLeft.transform.tag != "Player" && rayLeft.transform.tag != "Food" && rayLeft.transform.tag != "invisible" && rayLeft.collider.isTrigger == false || rayLeft.distance < 6 && controller.velocity.x < -10 && rayLeft.transform.name == "forestfireSingle(Clone)"){
		 			
		 				if (controller.isGrounded && jumpCounter <= 0){
			 				vel.y = jumpHeight/ underwaterHeight;
			 				jumpCounter = 1.5f;
			 			}
		 		}
		 		if (rayLeft.distance < 0.75f && playerDist > 5 && rayLeft.transform.tag != "Player" && rayLeft.transform.tag != "Food" && rayLeft.transform.tag != "invisible" && rayLeft.collider.isTrigger == false || rayLeft.distance < 0.75f && playerDist > 5 && rayLeft.transform.name == "forestfireSingle(Clone)"){
		 				if (controller.isGrounded && jumpCounter <= 0){
			 				vel.y = jumpHeight/ underwaterHeight;
			 				jumpCounter = 1.5f;
			 			}
		 			}
		 	}
		 	
		 	//Waterjump
		 	if (inWater){
		 		waterJumpCounter += Time.deltaTime;
		 		if (waterJumpCounter > 0.2f){
		 			BroadcastMessage("resetJump", SendMessageOptions.DontRequireReceiver);
		 			waterJumpCounter = 0;
		 			vel.y = jumpHeight / (underwaterHeight/2);
		 		}
		 	}
		 	
		 	if (Physics.Raycast(transform.position, -transform.up, out rayDown)){
		 		// Within 0.15 s of leaving the ground with more than 5 units of drop below, it
		 		// leaps, turning ledge edges into jumps.
		 		if (groundCounter < 0.15f && rayDown.distance > 5){
		 			vel.y = jumpHeight/ underwaterHeight;
		 		}
		 	}
		}
			//Gravity
			if(!controller.isGrounded) {
				vel.y -= 50*Time.deltaTime/underwaterHeight;
				groundCounter += Time.deltaTime;
				if (inWater && vel.y<-4) vel.y = -4;
			} else {
				groundCounter = 0;
				// Keeps a small downward push so each Move still touches the ground and isGrounded
				// stays set.
				if(vel.y < -1.5f) vel.y = -1.5f;
			}
			
		
	}
	
	/// <summary>
	/// Sends this object to the parent of whatever is below; myId is only set through receiveId.
	/// </summary>
	public void getBlockId (){
	if(Physics.Raycast (transform.position, -transform.up, out ray)){
		if (ray.transform.parent != null){
			ray.transform.parent.SendMessage("returnId", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
	}
	
	public void receiveId (int theId){
		myId = theId;
	}
	
	/// <summary>
	/// Saves the grown type, then asks the block below for returnBabyId; with nothing below it
	/// saves the last myId instead.
	/// </summary>
	public void setBlock (){
		PlayerPrefs.SetInt("babyType" + saveNum, babyType);
		if(Physics.Raycast (transform.position, -transform.up, out ray)){
			if (ray.transform.parent != null){
				ray.transform.parent.SendMessage("returnBabyId", gameObject, SendMessageOptions.DontRequireReceiver);
				}
			} else {
			StartCoroutine(setDeathId(myId));
			}
	}
	
	/// <summary>
	/// Waits 0.5 s, then records block and position; in game mode 1 the save point only moves when
	/// the deer is further right than saveX.
	/// </summary>
	public IEnumerator setDeathId (int theId){
	yield return new WaitForSeconds(0.5f);
	PlayerPrefs.SetInt("playerBlock" + saveNum, theId);
	PlayerPrefs.SetFloat("playerX" + saveNum, transform.position.x);
	PlayerPrefs.SetFloat("playerY" + saveNum, transform.position.y);
	var checkMode = PlayerPrefs.GetInt("gameMode" + saveNum);
	if (checkMode == 1){
			var checkX = PlayerPrefs.GetFloat("saveX" + saveNum);
			if (checkX < transform.position.x){
				PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
				PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
				PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
			}
			var gui = GameObject.Find("GUI");
			gui.BroadcastMessage("savedGameFade", SendMessageOptions.DontRequireReceiver);
		}
	}
	

	
	/// <summary>
	/// Re-issues a run at runSpeed over the current underwaterHeight, 9 on land and about 2.57 in
	/// water; goTime is not reset, so past 1 the speed applies at once.
	/// </summary>
	public void checkWaterSpeed (){
		if(!dir){
			oldVel = controller.velocity;
			vel = new Vector3(-runSpeed/ underwaterHeight, vel.y, 0);
		}
		if(dir){
			oldVel = controller.velocity;
			vel = new Vector3(runSpeed/ underwaterHeight, vel.y, 0);
		
		}
	}
	
	public IEnumerator OnTriggerEnter (Collider other){  
		if(other.tag == "Player"||other.tag == "invisible") {
			playerHere = true;
		}
		//Eat food and gain health
		if (other.tag == "Food"){
			canMove = false;
			oldVel = controller.velocity;
			vel = new Vector3(0, vel.y, 0);
			goTime = 1.0f;
			BroadcastMessage("eatAnimation", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage("addHealth", 1, SendMessageOptions.DontRequireReceiver);
			other.SendMessage("stoleFood", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.2f);
			canMove = true;
			vel = oldVel;
			oldVel = controller.velocity;
			goTime = 0;
			foodCount++;
		} 
		
		// Every 5 foods the deer grows one type, but never past the saved deerType.
		if (foodCount >= 5){
			foodCount = 0;
			var checkType = PlayerPrefs.GetInt("deerType" + saveNum);
			if (babyType < checkType){
				babyType++;
				BroadcastMessage("grow", babyType);
				} 
		}
		
		//Water
		if (other.transform.name == "underwater"){
			splash.GetComponent<ParticleSystem>().Play();
			inWater = true;
			underwaterHeight = 3.5f;
			// Entering water keeps one eighth of vertical speed, for example -16 becomes -2.
			vel.y = vel.y * 0.125f;
			checkWaterSpeed();
		}
	}
	
	public void OnTriggerExit (Collider other){  
		if(other.tag == "Player"||other.tag == "invisible") {
			playerHere = false;
		}
		// Leaving water restores land divisors and speed.
		if (other.name == "underwater"){
			splash.GetComponent<ParticleSystem>().Play();
			inWater = false;
			underwaterHeight = 1.0f;
			checkWaterSpeed();
		}		
	}
}
