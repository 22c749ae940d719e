/*
 * Drives a side-scrolling animal character through a CharacterController. It reads keyboard and
 * gamepad input while a joystick is detected, and on-screen touch controls otherwise. Each frame
 * Update pins the depth, applies gravity to vel.y and sets a target horizontal velocity in vel. It
 * then eases from oldVel toward that target, using goTime as the Lerp parameter, and moves.
 * Coroutines time attacks, the ceiling bounce and the hit cooldown, while trigger callbacks switch
 * water and ice modes. Messages such as died, resumeLife, eatAnimation and stopAnimalPlayer take
 * or restore control.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class animalPlayerControls : MonoBehaviour {
    
	/// <summary>
	/// Each second in the air, vel.y loses gravity*50/underwaterHeight, or gravity*25 while jump is
	/// held and rising; with 1.25 on land that is 62.5 or 31.25.
	/// </summary>
	public float gravity = 1.25f;
	public float runSpeed = 14.0f;
	/// <summary>
	/// Becomes vel.y directly in jump(), divided by underwaterHeight: 24 on land, about 6.86 in
	/// water.
	/// </summary>
	public float jumpHeight = 24.0f;
	/// <summary>
	/// Divided by underwaterHeight*0.75 in setAttack, so 18 gives a 24 units/s lunge on land.
	/// </summary>
	public float attackSpeed = 18.0f;
	public float attackDuration = 0.2f;
	public bool canAttack = false;
	public bool stillAttack = false;
	public bool canDoubleJump = false;
	public bool isCarnivore = false;
	public bool attackOnTouch = false;
	public AudioClip jumpSound;
	public AudioClip attackSound;
	public GameObject dust;
	public GameObject iceSound;
	private CharacterController controller;
	/// <summary>
	/// Lerp parameter from oldVel.x to vel.x. It is reset to 0 on each new target and grows by
	/// transSpeed per second, so a change completes in 0.25 s normally and in 2 s on ice.
	/// </summary>
	private float goTime = 0;
	private float transSpeed = 4;
	private float runCounter;
	private float origSpeed;
	/// <summary>
	/// oldVel is the velocity captured when a target changes; vel is the target, and its y is
	/// applied directly.
	/// </summary>
	private Vector3 oldVel;
	private Vector3 vel;
	/// <summary>
	/// left and right are the current move direction; the moving attack needs one of them set and
	/// lunges that way.
	/// </summary>
	private bool left = false;
	private bool right = false;
	/// <summary>
	/// Stops the ceiling bounce from retriggering until ceilingHit restores it 0.1 s later.
	/// </summary>
	private bool canCeiling = true;
	private bool canControl = false;
	private bool isRunning = false;
	private bool isAttacking = false;
	private bool dir = true;
	private bool soundPlaying = false;
	/// <summary>
	/// Set by a ground or late jump and cleared by the air jump, allowing one extra jump per
	/// airborne stretch.
	/// </summary>
	private bool canSecondJump = false;
	/// <summary>
	/// Every attack path requires this to be at least 3.
	/// </summary>
	private float energy = 10;
	private bool onRamp = false;
	/// <summary>
	/// 1 on land and 3.5 inside the "underwater" trigger; it divides run speed, jump speed, attack
	/// speed and gravity.
	/// </summary>
	private float underwaterHeight = 1.0f;
	private bool isDead = false;
	private bool usingController = false;
	/// <summary>
	/// Time since leaving the ground. A jump is still allowed while it is under 0.15 s, and setting
	/// it to 0.15 after a jump closes that window.
	/// </summary>
	private float jumpCounter = 0;
	private GameObject joyOut;
	private GameObject joyIn;
	private GameObject jumpButton;
	private GameObject skillButton;
	private int saveNum;
	private bool holdingJump = false;
	private bool canHit = true;
	private bool onIce = false;
	private bool obeliskTouched = false;
	private bool usingSwipe = false;
	private bool usingButton = false;
	private float touchCounter = 0;
	private Vector3 startTouch;
	private Vector3 endTouch;
	/// <summary>
	/// Latches the touch skill button so a held finger fires only once, until that touch ends.
	/// </summary>
	private bool didSkillButton = false;
	/// <summary>
	/// Tracks whether the mobile buttons are currently shown, so SetActive runs only when the
	/// controller state changes.
	/// </summary>
	private bool buttonsActive = true;
	/// <summary>
	/// Chooses between the keyboard/gamepad branch and the touch branch in Update.
	/// </summary>
	private bool connected = false;

	/// <summary>
	/// Polls the joystick list every 2 s for as long as the object lives. It hides the jump and
	/// skill buttons when a controller appears; when none is reported, only the jump button is
	/// shown again.
	/// </summary>
	public IEnumerator CheckForControllers() {
    while (true) {
        string[] controllers = Input.GetJoystickNames();
        if (controllers.Length > 0) {
            connected = true;
            if (buttonsActive) {
			    buttonsActive = false;
			    skillButton.SetActive(false);
			    jumpButton.SetActive(false);
			}
        }
        else {
            connected = false;
            if (!buttonsActive) {
			    buttonsActive = true;
			    jumpButton.SetActive(true);
			}
        }       
        yield return new WaitForSeconds(2);
    }   
  }

	 public IEnumerator Start () {
	 	// A missing key reads as 0, so swipe is the default; buttonSet 1 overrides it. With
	 	// swipeSet non-zero and buttonSet not 1, neither touch attack mode is on.
	 	if (PlayerPrefs.GetInt("swipeSet") == 0) {
			usingSwipe = true;
			usingButton = false;
		}
		if (PlayerPrefs.GetInt("buttonSet") == 1) {
			usingSwipe = false;
			usingButton = true;
		}
		saveNum = PlayerPrefs.GetInt("saveNum");
		PlayerPrefs.SetInt("luck"+saveNum, 0);
		joyOut = GameObject.Find("GUI/joystickouter");
		joyIn = GameObject.Find("GUI/joystickinner");
		jumpButton = GameObject.Find("GUI/jump-mobile");
		skillButton = GameObject.Find("GUI/skill-mobile");
		// Must follow the Finds above, because the first loop iteration uses jumpButton and
		// skillButton at once.
		StartCoroutine(CheckForControllers());
		int chk = PlayerPrefs.GetInt("reincarnationType"+saveNum);
		StartCoroutine(checkReincarnationAchievement(chk));
		GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
		// The camera must exist at this path; Find returns null otherwise and the SendMessage call
		// fails.
		cam.SendMessage("getTarget", transform, SendMessageOptions.DontRequireReceiver);
		// Kept so runSpeed can be restored whenever movement stops.
		origSpeed = runSpeed;
		controller = GetComponent<CharacterController>();
		BroadcastMessage("getSpeed", runSpeed, SendMessageOptions.DontRequireReceiver);
		if (isCarnivore) {
			PlayerPrefs.SetInt("isCarnivore"+saveNum, 1);
		}
		else {
			PlayerPrefs.SetInt("isCarnivore"+saveNum, 0);
		}
		// Control and the Player tag are only granted after this delay; getControl still refuses
		// if died was called meanwhile.
		yield return new WaitForSeconds(4.25f);
		getControl();
		transform.tag = "Player";
	}
	
	public void Update () {	
		Vector3 posOr = transform.position;
		// Keeps the character on a fixed depth so all movement stays in the 2D plane.
		posOr.z = 0.5f;
		transform.position = posOr;
		if (!controller.isGrounded) {
			if (holdingJump && vel.y > 0) {
				vel.y -= gravity * 25 / underwaterHeight * Time.deltaTime;	
			}
			else {
				vel.y -= gravity * 50 / underwaterHeight * Time.deltaTime;
			}

			// In water, falling speed is capped at 4 units/s.
			if (underwaterHeight != 1 && vel.y < -4) {
				vel.y = -4;
			}
			jumpCounter += Time.deltaTime;
		}
		else {
			// A small downward push keeps the controller touching the ground, so isGrounded stays
			// true.
			vel.y = -0.2f;
			jumpCounter = 0;
		}
		
		// On hitting a ceiling, upward speed is replaced by a slight fall, once per 0.1 s.
		if ((controller.collisionFlags & CollisionFlags.CollidedAbove) != 0 && canCeiling) {
			canCeiling = false;
			vel.y = -1.25f;
			StartCoroutine(ceilingHit());
		}
		
		// While an attack coroutine runs it owns vel, so input is ignored.
		if (!isAttacking) {
			if (canControl) {
			
				if (connected) {
					if ((Input.GetButton("key1left") || Input.GetAxis("p1horizontal") < 0)) {
						if (!soundPlaying && controller.isGrounded) {
							GetComponent<AudioSource>().Play();
							soundPlaying = true;
						}
							// The target is only reset when the direction changes; resetting every
							// frame would restart the easing from goTime 0 and the character would
							// never reach full speed.
							if (left != true) {
								left = true;
								right = false;
								
								oldVel = controller.velocity;
								vel = new Vector3(-runSpeed / underwaterHeight, vel.y, 0);
								goTime = 0;
							}
					}	
				
					if (Input.GetButton("key1right") || Input.GetAxis("p1horizontal") > 0) {
						if (!soundPlaying && controller.isGrounded) {
							GetComponent<AudioSource>().Play();
							soundPlaying = true;
						}
							if (right != true) {
								left = false;
								right = true;
								
								oldVel = controller.velocity;
								vel = new Vector3(runSpeed / underwaterHeight, vel.y, 0);
								goTime = 0;
							}
					}	
				
					// && binds tighter than ||, so only the axis test is gated by connected and by no
					// direction key being held. Any key release stops movement when vel.x is non-zero.
					if (Input.GetButtonUp("key1left") || Input.GetButtonUp("key1right") || Input.GetAxis("p1horizontal") == 0 && connected && !Input.GetButton("key1left") && !Input.GetButton("key1right")) {
						if (vel.x != 0) {
							GetComponent<AudioSource>().Pause();
							soundPlaying = false;
							runCounter = 0;
							runSpeed = origSpeed;
							
							isRunning = false;
							left = false;
							right = false;
							
							oldVel = controller.velocity;
							vel = new Vector3(0, vel.y, 0);
							goTime = 0;
						
						}
					}	
	
					if (Input.GetButtonDown("key1jump") || Input.GetButtonDown("p1jump")) {
						holdingJump = true;
					
						// In water every press jumps, whether grounded or not. Otherwise this
						// branch is the air jump, and it sets jumpCounter so the ground test below
						// passes only when actually grounded.
						if (canDoubleJump && canSecondJump || underwaterHeight != 1) {
							canSecondJump = false;
							jumpCounter = 0.15f;
							jump();
							BroadcastMessage("resetJump");
						}
						if (controller.isGrounded || jumpCounter < 0.15f) {
							jumpCounter = 0.15f;
							jump();
							canSecondJump = true;
						}
					}
					
					if (Input.GetButtonUp("key1jump") || Input.GetButtonUp("p1jump")) {
						holdingJump = false;
					}
	
					// && binds tighter than ||, so either key works only when canAttack is set. A
					// moving attack needs a direction, a still attack does not, and both need
					// energy of at least 3.
					if (Input.GetButtonDown("key1skill") && canAttack || Input.GetButtonDown("p1skill") && canAttack) {
						if (!isAttacking) {
							if (!stillAttack && left || !stillAttack && right) {
								if (!(energy < 3)) {
									GetComponent<AudioSource>().PlayOneShot(attackSound);
									isAttacking = true;
									StartCoroutine(setAttack());
								}
							}
							if (stillAttack && !(energy < 3)) {
								GetComponent<AudioSource>().PlayOneShot(attackSound);
								isAttacking = true;
								StartCoroutine(setStillAttack());
							}
						}
					}
				}

			}
			else {
				// Clearing the direction makes the first input after control returns start a fresh
				// ease.
				left = false;
				right = false;
			}
		}

		// for mobil
		if (!connected && canControl) {
			if (Input.touchCount > 0) {
				for (int i = 0; i < Input.touches.Length; i++) {
					if (Input.touches[i].position.x < Screen.width/2.5f && Input.touches[i].position.y < Screen.height/2) {
						usingController = true;
						if (Input.touches[i].phase == TouchPhase.Began) {
							Vector3 outPos = joyOut.transform.position;
							outPos.x = Input.touches[i].position.x / Screen.width;
							outPos.y = Input.touches[i].position.y / Screen.height;
							joyOut.transform.position = outPos;

				            //resets the alpha so the player sees it :D
				            Color inColor = joyIn.GetComponent<GUITexture>().color;
				            inColor.a = 0.25f;
				            joyIn.GetComponent<GUITexture>().color = inColor;
				            Color outColor = joyOut.GetComponent<GUITexture>().color;
				            outColor.a = 0.25f;
				            joyOut.GetComponent<GUITexture>().color = outColor;
						}

						Vector3 inPos = joyIn.transform.position;
						inPos.x = Input.touches[i].position.x / Screen.width;
	 					inPos.y = Input.touches[i].position.y / Screen.height;
	 					joyIn.transform.position = inPos;
	 				}
 				}
 			}

	 		// There is no dead zone: any horizontal offset of the knob from the ring picks a
	 		// direction at full runSpeed.
	 		if (joyIn.transform.position.x < joyOut.transform.position.x) {
 				if (!soundPlaying && controller.isGrounded) {
					soundPlaying = true;
				}
				if (left != true) {
					left = true;
					right = false;
					
					oldVel = controller.velocity;
					vel = new Vector3(-runSpeed / underwaterHeight, vel.y, 0);
					goTime = 0;
				}
			}	
		
			if (joyIn.transform.position.x > joyOut.transform.position.x) {
				if (!soundPlaying && controller.isGrounded) {
					soundPlaying = true;
				}
				if (right != true) {
					left = false;
					right = true;
					
					oldVel = controller.velocity;
					vel = new Vector3(runSpeed / underwaterHeight, vel.y, 0);
					goTime = 0;
				}
			}	
	 		
			// jump
			if (Input.touchCount > 0) {
				for (int j = 0; j < Input.touches.Length; j++) {
					// Jump zone: right sixth of the width, bottom quarter of the height, on the
					// touch's first frame only.
					if (Input.touches[j].position.x > Screen.width/6 * 5 && Input.touches[j].position.y < Screen.height/4) {
						if (Input.touches[j].phase == TouchPhase.Began) {
							holdingJump = true;
							Color jumpColor = jumpButton.GetComponent<GUITexture>().color;
							jumpColor.a = 0.25f;
							jumpButton.GetComponent<GUITexture>().color = jumpColor;

							if (canDoubleJump && canSecondJump || underwaterHeight != 1) {
								jump();
								canSecondJump = false;
								BroadcastMessage("resetJump");
							}
							if (controller.isGrounded || jumpCounter < 0.15f) {
								jump();
								jumpCounter = 0.15f;
								canSecondJump = true;
							}
						}

						if (Input.touches[j].phase == TouchPhase.Ended) {
							holdingJump = false;
						}
					}
				}
			}	


			// Movement stops when no finger is down, or when the single touch lies past the left
			// third. Recentering the knob on the ring matters: a stale offset would otherwise
			// restart movement on the next frame.
			if (Input.touchCount == 0 || Input.touchCount == 1 && Input.mousePosition.x > Screen.width / 3) {
				if (vel.x != 0) {
					Color inColor = joyIn.GetComponent<GUITexture>().color;
					inColor.a = 0;
					joyIn.GetComponent<GUITexture>().color = inColor;
					Color outColor = joyOut.GetComponent<GUITexture>().color;
					outColor.a = 0;
					joyOut.GetComponent<GUITexture>().color = outColor;

					usingController = false;
					soundPlaying = false;
					runCounter = 0;
					runSpeed = origSpeed;
					
					isRunning = false;
					left = false;
					right = false;
					
					oldVel = controller.velocity;
					vel = new Vector3(0, vel.y, 0);
					goTime = 0;
				
					Vector3 inPos = joyIn.transform.position;
					inPos.x = joyOut.transform.position.x;
					inPos.y = joyOut.transform.position.y;
					joyIn.transform.position = inPos;
				}
			}

			if (Input.touchCount > 0) {
				if (usingSwipe) {
					for (int k = 0; k < Input.touches.Length; k++) {
						// Dividing by touchCount keeps the total added per frame near one frame's
						// time across the loop.
						touchCounter += Time.deltaTime / Input.touchCount;
						if (Input.touches[k].phase == TouchPhase.Began) {
							touchCounter = 0;
							startTouch = Input.touches[k].position;
							if (Input.touches[k].position.x < Screen.width/4) {
								// A touch starting in the left quarter (the joystick area) is
								// pre-expired, so it can never count as a swipe.
								touchCounter = 0.2f;
							}
						}
						if (Input.touches[k].phase == TouchPhase.Ended) {
							endTouch = Input.touches[k].position;
							if (touchCounter < 0.2f) {
								float dis = endTouch.x - startTouch.x;
								if (dis < 0) dis *= -1;
								bool yes = false;
								// A swipe must end within 0.2 s and travel more than 75 px but
								// less than a third of the width. For example, start x 500 and end
								// x 400 gives dis 100, so it sets left.
								if (endTouch.x < startTouch.x-75 && dis < Screen.width/3) {
									yes = true;
									left = true;
									right = false;
								}

								if (endTouch.x > startTouch.x+75 && dis < Screen.width/3)  {
									yes = true;
									left = false;
									right = true;
								}
								
								// A downward swipe clears the direction, so it triggers only a
								// still attack.
								if (endTouch.y < startTouch.y-100) {
									print("got swipe down");
									yes = true;
									left = false;
									right = false;
								}

								if (yes && !isAttacking) {
									if (!stillAttack && left || !stillAttack && right) {
										if (!(energy < 3)) {
											GetComponent<AudioSource>().PlayOneShot(attackSound);
											isAttacking = true;
											StartCoroutine(setAttack());
										}
									}
									if (stillAttack && !(energy < 3)) {
										GetComponent<AudioSource>().PlayOneShot(attackSound);
										isAttacking = true;
										StartCoroutine(setStillAttack());
									}
								}
							}
						}
					}
				}

				if (usingButton) {
					for (int l = 0; l < Input.touches.Length; l++) {

						if (Input.touches[l].position.x > Screen.width/6 * 5 && Input.touches[l].position.y > Screen.height/4) {
							// Skill zone: right sixth of the width, between 2/5 and 3/5 of the
							// height.
							if (Input.touches[l].position.y < Screen.height / 5 * 3 && Input.touches[l].position.y >= Screen.height / 5 * 2) {
								if (!isAttacking && !didSkillButton) {
									Color skillColor = skillButton.GetComponent<GUITexture>().color;
									skillColor.a = 0.25f;
									skillButton.GetComponent<GUITexture>().color = skillColor;
									didSkillButton = true;
									if (!stillAttack && left || !stillAttack && right) {
										if (!(energy < 3)) {
											GetComponent<AudioSource>().PlayOneShot(attackSound);
											isAttacking = true;
											StartCoroutine(setAttack());
										}
									}
									if (stillAttack && !(energy < 3)) {
										GetComponent<AudioSource>().PlayOneShot(attackSound);
										isAttacking = true;
										StartCoroutine(setStillAttack());
									}
								}
								if (Input.touches[l].phase == TouchPhase.Ended) {
									didSkillButton = false;
								}
							}
						}
					}
				}
			}
		}

		// Ice slows easing to transSpeed 0.5 and plays the slide sound while |vel.x| exceeds 1.
		// Off ice, the reset to 4 happens only while canControl is true.
		if (onIce) {
			transSpeed = 0.5f;
			if (!iceSound.GetComponent<AudioSource>().isPlaying) {
				if (vel.x < -1 || vel.x > 1) {
					iceSound.GetComponent<AudioSource>().Play();
				}
			}

			if (iceSound.GetComponent<AudioSource>().isPlaying && vel.x > -1 && vel.x < 1) {
				iceSound.GetComponent<AudioSource>().Stop();
			}
		}
		else {
			if (canControl) {
				transSpeed = 4;
				if (iceSound.GetComponent<AudioSource>().isPlaying) {
	 				iceSound.GetComponent<AudioSource>().Stop();
	 			}
	 		}
		}	
			 			
		// Scales the target by stick deflection, with a floor of 0.4: an axis of -0.25 gives 0.4
		// and -0.8 gives 0.8. An axis of 0 (keys or touch) gives 1.
		float ctrlSpd = 0;
		if ( Input.GetAxis("p1horizontal") != 0 ) {
			ctrlSpd = Input.GetAxis("p1horizontal");
			if (ctrlSpd < 0)  ctrlSpd *= -1;
			if (ctrlSpd < 0.4f ) ctrlSpd = 0.4f;
		}
		else {
			ctrlSpd = 1;
		}	

		// Once set, this runs every frame: control is removed and the easing keeps heading toward
		// 0 from the current speed.
		if (obeliskTouched) {
			canControl = false;
			oldVel.x = controller.velocity.x;
			vel.x = 0;
		} 
		
		goTime += Time.deltaTime * transSpeed;
		// Lerp clamps goTime at 1. For example, oldVel.x 0, vel.x 14 and transSpeed 4 give 5.6
		// units/s after 0.1 s, and 14 after 0.25 s.
		controller.Move(new Vector3(Mathf.Lerp(oldVel.x, vel.x * ctrlSpd, goTime) * Time.deltaTime, vel.y * Time.deltaTime, 0));

		if (Input.GetAxis("p1horizontal") != 0 || Input.GetButtonDown("p1jump") ){
			usingController = true;
		}
		else {
			usingController = false;
		}	
	}

	/// <summary>
	/// Pauses the footstep loop, sets the upward speed, reports one experience point, and spawns
	/// dust one unit below.
	/// </summary>
	public void jump() {
		GetComponent<AudioSource>().Pause();
		soundPlaying = false;

		vel.y = jumpHeight/underwaterHeight;
		BroadcastMessage("gotExp", 1, SendMessageOptions.DontRequireReceiver);
		GetComponent<AudioSource>().PlayOneShot (jumpSound);
	    Instantiate (dust, transform.position - new Vector3(0, 1, 0), Quaternion.Euler(0, 0, 0)); 
	}
	
	public void getControl() {
		if (!isDead) canControl = true;
	}

	public IEnumerator ceilingHit() {
		yield return new WaitForSeconds(0.1f);
		canCeiling = true;
	}
		
	/// <summary>
	/// goTime 1 skips easing, so the lunge starts at full speed: 24 on land, about 6.86 in water.
	/// Afterwards the target and direction are cleared, so the next input starts cleanly.
	/// </summary>
	public IEnumerator setAttack () {
		goTime = 1;
		BroadcastMessage("attacked", attackDuration, SendMessageOptions.DontRequireReceiver);
		if (left) {
			oldVel = controller.velocity;
			vel = new Vector3(-attackSpeed / (underwaterHeight * 0.75f), vel.y, 0);
		}
		if (right) {
			oldVel = controller.velocity;
			vel = new Vector3(attackSpeed / (underwaterHeight * 0.75f), vel.y, 0);
		}
		yield return new WaitForSeconds(attackDuration);	    		
		isAttacking = false;
		goTime = 0;
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		left = false;
		right = false;
	}

	/// <summary>
	/// Stops horizontal motion for attackDuration. Both old and target x are 0 afterwards, so
	/// nothing drifts.
	/// </summary>
	public IEnumerator setStillAttack () {
		goTime = 0;
		BroadcastMessage("attacked", attackDuration, SendMessageOptions.DontRequireReceiver);
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		yield return new WaitForSeconds(attackDuration);	    		
		isAttacking = false;
		goTime = 0;
		oldVel = new Vector3(0, vel.y, 0);
		vel = new Vector3(0, vel.y, 0);
		left = false;
		right = false;
	}
	
	
	/// <summary>
	/// Water and ice are matched by object name, and the other triggers by tag. Entering water
	/// scales vertical speed by 0.125, and leaving multiplies it by 3.5.
	/// </summary>
	public void OnTriggerEnter (Collider other) {
		if (other.name == "underwater") {
			underwaterHeight = 3.5f;
			vel.y *= 0.125f;
		}
		
		if (other.name == "ice") {
			onIce = true;
		}
	}
	
	public void OnTriggerStay (Collider other) {
		// canHit limits hits to one per 0.25 s, through resetAttack, even while overlapping
		// several targets.
		if (canHit) {
			if (other.tag == "Enemy" || other.tag == "Friendly") {
				if (isAttacking || attackOnTouch) {
					canHit = false;
		            StartCoroutine(sendAttack(other.gameObject));
		            StartCoroutine(resetAttack());
		        }
		    }
		}		
		
		if (other.tag == "Ramp" && controller.isGrounded) {
			onRamp = true;
		}

		if (other.tag == "Friendly") {
					// A carnivore eats a Friendly when key1down is pressed or the touch knob sits
					// below the ring.
					if (Input.GetButtonDown("key1down") || joyIn.transform.position.y < joyOut.transform.position.y) {
						if (isCarnivore) {
							other.BroadcastMessage("eatMeat", gameObject, SendMessageOptions.DontRequireReceiver);
						}
					}			
		}
	}
	
	public void OnTriggerExit (Collider other) {
		if (other.tag == "Ramp") {
			onRamp = false;
		}
		
		if (other.name == "underwater") {
			underwaterHeight = 1;
			vel.y *= 3.5f;
		}
		
		if (other.name == "ice") {
			onIce = false;
		}
	}
	
	/// <summary>
	/// The hit lands halfway through the attack. The null check covers a target destroyed during
	/// the wait. Side is chosen by this character's velocity, and zero counts as left. Ghost clones
	/// do not halt the player.
	/// </summary>
	public IEnumerator sendAttack(GameObject other) {
			yield return new WaitForSeconds(attackDuration / 2);	    		
			if (other != null) {
				other.BroadcastMessage("gotHit", 1, SendMessageOptions.DontRequireReceiver);
				if (controller.velocity.x > 0) other.BroadcastMessage("hitFromRight", SendMessageOptions.DontRequireReceiver);
				else other.BroadcastMessage("hitFromLeft", SendMessageOptions.DontRequireReceiver);
				if (other.name != "Ghost1(Clone)" && other.name != "Ghost2(Clone)") {
					vel = new Vector3(0, vel.y, 0);
					oldVel = controller.velocity;
					goTime = 0.5f;
				}
			}
	}
	
	public IEnumerator resetAttack() {
		yield return new WaitForSeconds(0.25f);
		canHit = true;
	}
	
	/// <summary>
	/// isDead blocks getControl, resumeLife and eatAnimation from restoring control; the invisible
	/// tag hides the player from anything looking for the Player tag.
	/// </summary>
	public void died () {
		isDead = true;
		transform.tag = "invisible";
		canControl = false;
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		goTime = 0;
		GetComponent<AudioSource>().Pause();
	}
	
	public void resumeLife () {
		if (!isDead) canControl = true;
	}
	
	/// <summary>
	/// Only on the ground: all motion, including vertical, freezes for 0.25 s.
	/// </summary>
	public IEnumerator eatAnimation () {
		if (controller.isGrounded) {
			canControl = false;
			oldVel = controller.velocity;
			goTime = 0;
			vel = new Vector3(0, 0, 0);
			yield return new WaitForSeconds(0.25f);
			if (!isDead) canControl = true;
		}
	}

	public IEnumerator checkReincarnationAchievement(int type) {
		// The achievement manager is looked up after 6 s and must exist by then.
		yield return new WaitForSeconds(6);
		GameObject achieve = GameObject.Find("achievementManager");
		achieve.SendMessage("checkReincarnationAchieve", type, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Nothing in this class clears obeliskTouched, so Update freezes the character from here on.
	/// </summary>
	public void stopAnimalPlayer() {
		obeliskTouched = true;
		goTime = 0;
	}
}
