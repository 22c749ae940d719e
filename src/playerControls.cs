/*
 * Drives a side-scrolling player character through a CharacterController, reading keyboard,
 * gamepad and touch input. Start loads the save slot's settings and stats from PlayerPrefs, starts
 * a two-second joystick poll, and grants control after a 4.25 second wait. Each Update applies
 * gravity to the target velocity vel, ticks item timers, turns input into a horizontal target,
 * then moves by lerping from oldVel toward vel with goTime. Direction changes, attacks, items and
 * knockbacks all follow the same pattern: copy the controller's velocity into oldVel, set vel,
 * reset goTime. Other components steer it by messages such as died, usedFeather or grabbedByEagle.
 */
using UnityEngine;

[System.Serializable]
public class playerControls : MonoBehaviour
{
	/// <summary>
	/// Runs as a coroutine: everything before the 4.25 second wait happens on the first frame, and
	/// everything after it, including granting control and finding the on-screen GUI objects,
	/// happens later in a single frame.
	/// </summary>
	public virtual System.Collections.IEnumerator Start()
	{
		// GetInt returns 0 for a missing key, so swipe attacks are the default; any other stored
		// value selects the on-screen skill button instead.
		if (PlayerPrefs.GetInt("swipeSet") == 0)
		{
			usingSwipe = true;
			usingButton = false;
		}
		else
		{
			usingSwipe = false;
			usingButton = true;
		}
		// The poll keeps running for the life of the component, independent of the wait below.
		StartCoroutine(CheckForControllers());
		// In a networked session only the owning instance reads input; remote copies disable the
		// component, which stops Update from running on them.
		if (Network.isServer || Network.isClient)
		{
			if (!GetComponent<NetworkView>().isMine)
			{
				enabled = false;
			}
		}
		// Selects the save slot; every per-slot key is its base name with this number appended, so
		// slot 2 reads "deerType2".
		saveNum = PlayerPrefs.GetInt("saveNum");
		PlayerPrefs.SetInt("isCarnivore" + saveNum, 0);
		Input.multiTouchEnabled = true;
		GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
		// DontRequireReceiver lets the message pass silently if the camera has no getTarget
		// handler.
		cam.SendMessage("getTarget", transform, SendMessageOptions.DontRequireReceiver);
		// origSpeed is the base run speed restored whenever movement stops; checkDeerStats
		// overwrites both values after the wait.
		origSpeed = runSpeed;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		BroadcastMessage("getSpeed", runSpeed, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(4.25f);
		// getControl and the GUI lookups below run in the same frame, so Update never sees
		// canControl true while the joystick and button objects are still unassigned.
		getControl();
		transform.tag = "Player";
		checkDeerStats();
		addPower();
		PlayerPrefs.SetInt("luck" + saveNum, 0);
		PlayerPrefs.SetInt("killedInSpikes" + saveNum, 0);
		joyOut = GameObject.Find("GUI/joystickouter");
		joyIn = GameObject.Find("GUI/joystickinner");
		powerButton = GameObject.Find("GUI/power-mobile");
		jumpButton = GameObject.Find("GUI/jump-mobile");
		skillButton = GameObject.Find("GUI/skill-mobile");
	}

	/// <summary>
	/// Every two seconds, any entry in the joystick name list counts as a connected controller.
	/// buttonsActive records the current shown state so SetActive is called only when that state
	/// flips.
	/// </summary>
	public virtual System.Collections.IEnumerator CheckForControllers()
	{
		while (true)
		{
			string[] controllers = Input.GetJoystickNames();
			if (controllers.Length > 0)
			{
				connected = true;
				if (buttonsActive && powerButton != null && jumpButton != null)
				{
					buttonsActive = false;
					powerButton.SetActive(false);
					jumpButton.SetActive(false);
				}
			}
			else
			{
				connected = false;
				if (!buttonsActive)
				{
					buttonsActive = true;
					powerButton.SetActive(true);
					jumpButton.SetActive(true);
				}
			}
			yield return new WaitForSeconds(2f);
		}
	}

	public virtual void Update()
	{
		// While grabbed by an eagle the vertical velocity is left untouched, so it stays at the
		// zero grabbedByEagle set.
		if (!eagleGrabbed)
		{
			if (!controller.isGrounded)
			{
				// Airborne time feeds the 0.15 second grace window that still allows a ground jump
				// after walking off a ledge.
				jumpCounter += Time.deltaTime;
				// Gravity per second is gravity times a factor divided by underwaterHeight. With
				// gravity 1.25 on land: 62.5 normally, 31.25 while rising with jump held, and with
				// the lotus 37.5 and 18.75. In water (divisor 3.5) the normal 62.5 drops to about
				// 17.9.
				if (usingLotus)
				{
					if (holdingJump && vel.y > 0)
					{
						vel.y = vel.y - gravity * 15 / underwaterHeight * Time.deltaTime;
					}
					else
					{
						vel.y = vel.y - gravity * 30 / underwaterHeight * Time.deltaTime;
					}
				}
				else if (holdingJump && vel.y > 0)
				{
					vel.y = vel.y - gravity * 25 / underwaterHeight * Time.deltaTime;
				}
				else
				{
					vel.y = vel.y - gravity * 50 / underwaterHeight * Time.deltaTime;
				}
				// Each cap only raises vel.y, so the tightest applicable one wins: -50 in general,
				// -10 with wings, -4 in water, quicksand or with the feather, -0.5 in quicksand.
				if (vel.y < -50)
				{
					vel.y = -50;
				}
				if (underwaterHeight != 1f && vel.y < -4)
				{
					vel.y = -4;
				}
				if (usingFeather && vel.y < -4)
				{
					vel.y = -4;
				}
				if (usingWings && vel.y < -10)
				{
					vel.y = -10;
				}
				if (inQuickSand && vel.y < -0.5f)
				{
					oldVel.y = -0.5f;
					vel.y = -0.5f;
				}
			}
			else
			{
				// A small constant downward push keeps the controller touching ground, since
				// isGrounded reflects whether the last Move hit the ground.
				vel.y = -1;
				jumpCounter = 0;
			}
		}
		GameObject generator;
		float axisScale;
		bool swiped;
		float swipeDistance;
		if (!usingInventory)
		{
			if (isToad)
			{
				// Reapplied every frame while a toad, so the stop logic that restores origSpeed
				// cannot undo the toad speed.
				runSpeed = 10;
			}
			// Footsteps loop only while grounded and moving within 1 of runSpeed in either
			// direction; with runSpeed 14 that means above 13 units per second.
			if (controller.velocity.x > runSpeed - 1 && controller.isGrounded || controller.velocity.x < -runSpeed + 1 && controller.isGrounded)
			{
				if (!GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource>().Play();
				}
			}
			else if (GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Stop();
			}
			// The ray has no length limit, so any collider anywhere below resets the counter;
			// after more than one second with nothing below, the Generators object is asked to
			// reposition the player.
			if (Physics.Raycast(transform.position, -transform.up, out hit))
			{
				worldFallCount = 0;
			}
			else
			{
				worldFallCount += Time.deltaTime;
				if (worldFallCount > 1f)
				{
					generator = GameObject.Find("Generators");
					if (generator != null)
					{
						generator.BroadcastMessage("repositionPlayer");
					}
					worldFallCount = 0;
				}
			}
			// Debug keys: h unlocks all four powers both in the save slot and in the live fields,
			// p writes only the saved ranks.
			if (useCheats)
			{
				if (Input.GetKeyDown("h"))
				{
					PlayerPrefs.SetInt("dashPower" + saveNum, 1);
					PlayerPrefs.SetInt("razorPower" + saveNum, 1);
					PlayerPrefs.SetInt("antlerPower" + saveNum, 1);
					PlayerPrefs.SetInt("jumpPower" + saveNum, 1);
					dashPower = 1;
					razorPower = 1;
					jumpPower = 1;
					antlerPower = 1;
				}
				if (Input.GetKeyDown("p"))
				{
					PlayerPrefs.SetInt("darkPowerRank" + saveNum, 5);
					PlayerPrefs.SetInt("lightPowerRank" + saveNum, 5);
				}
			}
			Vector3 position = transform.position;
			// Pins depth to 0.5 every frame so the character stays on the 2D play plane.
			position.z = 0.5f;
			transform.position = position;
			// Item timers count real time up from zero while active and expire at fixed limits:
			// feather, lotus, coffee and wings 20 seconds, luck 30, venom 45, moonflower 60.
			if (usingFeather)
			{
				featherCounter += Time.deltaTime;
				if (featherCounter > 20f)
				{
					usingFeather = false;
					featherParticle.GetComponent<ParticleSystem>().Stop();
				}
			}
			if (isInvisible)
			{
				invisibleCounter += Time.deltaTime;
				if (invisibleCounter > 60f)
				{
					isInvisible = false;
					BroadcastMessage("removeMoonflower", SendMessageOptions.DontRequireReceiver);
				}
			}
			if (usingLotus)
			{
				lotusCounter += Time.deltaTime;
				if (lotusCounter > 20f)
				{
					usingLotus = false;
					lotusParticle.GetComponent<ParticleSystem>().Stop();
				}
			}
			if (usingVenom)
			{
				venomCounter += Time.deltaTime;
				if (venomCounter > 45f)
				{
					usingVenom = false;
				}
			}
			// Coffee expiry restores normal speed and re-targets vel at plain runSpeed in the held
			// direction, restarting the blend so the slowdown is smooth.
			if (usingCoffee)
			{
				coffeeCounter += Time.deltaTime;
				if (coffeeCounter > 20f)
				{
					usingCoffee = false;
					coffeeSpeed = 1f;
					if (left)
					{
						oldVel = controller.velocity;
						vel = new Vector3(-runSpeed, vel.y, 0);
					}
					if (right)
					{
						oldVel = controller.velocity;
						vel = new Vector3(runSpeed, vel.y, 0);
					}
					if (!left && !right)
					{
						oldVel = controller.velocity;
						vel = new Vector3(0, vel.y, 0);
					}
					goTime = 0;
					coffeeParticle.GetComponent<ParticleSystem>().Stop();
				}
			}
			if (usingLuck)
			{
				luckCounter += Time.deltaTime;
				if (luckCounter > 30f)
				{
					usingLuck = false;
					// Luck is kept in PlayerPrefs rather than a field, so it is visible to any
					// component reading the slot's luck key.
					PlayerPrefs.SetInt("luck" + saveNum, 0);
				}
			}
			if (usingWings)
			{
				wingsCounter += Time.deltaTime;
				if (wingsCounter > 20f)
				{
					usingWings = false;
				}
			}
			// canCeiling latches for 0.1 seconds through ceilingHit, so the downward bounce is
			// applied once per contact rather than every frame. Hitting a ceiling also detaches
			// the player from any parent and drops it 0.1 units clear.
			if ((controller.collisionFlags & CollisionFlags.Above) != 0)
			{
				if (canCeiling)
				{
					canCeiling = false;
					vel.y = -1.25f;
					StartCoroutine(ceilingHit());
				}
				if (transform.parent != null)
				{
					transform.parent = null;
					position = transform.position;
					position.y = position.y - 0.1f;
					transform.position = position;
				}
			}
			// Attack coroutines own vel until they finish, so no input is read while isAttacking
			// is set.
			if (!isAttacking)
			{
				if (canControl)
				{
					// Platform-specific buttons and d-pad axes count only when the matching
					// usingMac, usingWindows or usingLinux flag is set.
					if (Input.GetButton("key1left") || Input.GetAxis("p1horizontal") < 0 || Input.GetKey(KeyCode.Joystick1Button7) && usingMac || Input.GetAxis("win-dpad-horiz") < 0 && usingWindows || Input.GetAxis("lin-dpad-horiz") < 0 && usingLinux)
					{
						usingController = true;
						if (!soundPlaying && controller.isGrounded)
						{
							soundPlaying = true;
						}
						// The target is set only on a change of direction, so holding the key does
						// not restart the blend every frame. Speed is runSpeed times coffeeSpeed
						// over underwaterHeight: 14 becomes 21 with coffee and 4 in water.
						if (!left)
						{
							left = true;
							right = false;
							oldVel = controller.velocity;
							vel = new Vector3(-runSpeed * coffeeSpeed / underwaterHeight, vel.y, 0);
							goTime = 0;
						}
					}
					if (Input.GetButton("key1right") || Input.GetAxis("p1horizontal") > 0 || Input.GetKey(KeyCode.Joystick1Button8) && usingMac || Input.GetAxis("win-dpad-horiz") > 0 && usingWindows || Input.GetAxis("lin-dpad-horiz") > 0 && usingLinux)
					{
						if (!soundPlaying && controller.isGrounded)
						{
							soundPlaying = true;
						}
						if (!right)
						{
							left = false;
							right = true;
							oldVel = controller.velocity;
							vel = new Vector3(runSpeed * coffeeSpeed / underwaterHeight, vel.y, 0);
							goTime = 0;
						}
					}
					// Releasing a direction key stops movement. A stick or d-pad resting at zero
					// also stops it, but only while a controller is connected and no direction key
					// is held.
					if (Input.GetButtonUp("key1left") || Input.GetButtonUp("key1right") || Input.GetAxis("p1horizontal") == 0 && connected && Input.GetAxis("win-dpad-horiz") == 0 && Input.GetAxis("lin-dpad-horiz") == 0 && !Input.GetButton("key1left") && !Input.GetButton("key1right"))
					{
						// Acts only while a horizontal target exists, so the stop resets run once
						// rather than on every idle frame.
						if (vel.x != 0)
						{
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
					// First press on the ground: canSecondJump is false, the ground branch jumps
					// and arms it. Next press in the air: the second-jump branch uses it up, and
					// jumpCounter at 0.15 or more keeps the ground branch from also firing. In
					// water the first branch fires on every press, giving unlimited swim strokes.
					if (Input.GetButtonDown("key1jump") || Input.GetButtonDown("p1jump"))
					{
						usingController = true;
						holdingJump = true;
						if (usingWings)
						{
							wingsJump();
						}
						if (canSecondJump && jumpPower != 0 || underwaterHeight != 1f)
						{
							jump();
							canSecondJump = false;
							BroadcastMessage("resetJump");
						}
						// A press up to 0.15 seconds after leaving ground still counts; setting
						// the counter to 0.15 closes that window once it is used.
						if (controller.isGrounded || jumpCounter < 0.15f)
						{
							jump();
							jumpCounter = 0.15f;
							if (!isToad)
							{
								canSecondJump = true;
							}
						}
					}
					if (Input.GetButtonUp("key1jump") || Input.GetButtonUp("p1jump"))
					{
						holdingJump = false;
					}
					// Moving with the dash power and at least 3 energy dashes; moving without it,
					// grounded, with at least 2 energy does a small attack; standing still in the
					// air with the razor power and 2 energy dives. The two dash checks exclude
					// each other through dashPower.
					if ((Input.GetButtonDown("key1skill") || Input.GetButtonDown("p1skill")) && !isAttacking && !isToad)
					{
						if (left || right)
						{
							if (energy >= 3 && dashPower != 0)
							{
								GetComponent<AudioSource>().PlayOneShot(dashSound);
								isAttacking = true;
								// isAttacking is set here before the coroutine starts; setRazor
								// relies on the caller for this.
								StartCoroutine(setDash());
							}
							if (energy >= 2 && dashPower == 0 && controller.isGrounded)
							{
								GetComponent<AudioSource>().PlayOneShot(dashSound);
								isAttacking = true;
								StartCoroutine(setSmallAttack());
							}
						}
						else if (energy >= 2 && !controller.isGrounded && razorPower != 0)
						{
							GetComponent<AudioSource>().PlayOneShot(dashSound);
							isAttacking = true;
							StartCoroutine(setRazor());
						}
					}
					if (Input.touchCount > 0)
					{
						// Any touch marks the controller as disconnected for touch handling; the
						// poll may set it back within two seconds while a joystick is listed.
						connected = false;
					}
					if (!connected)
					{
						if (Input.touchCount > 0)
						{
							Touch[] touches = Input.touches;
							for (int i = 0; i < touches.Length; i++)
							{
								// The virtual stick area is the lower-left region: x below 40% of
								// the width and y below half the height, for example below 768 by
								// 540 on a 1920 by 1080 screen.
								if (!(touches[i].position.x < Screen.width / 2.5f) || !(touches[i].position.y < Screen.height / 2))
								{
									continue;
								}
								usingController = true;
								if (touches[i].phase == TouchPhase.Began)
								{
									Vector3 outPosition = joyOut.transform.position;
									outPosition.x = touches[i].position.x / Screen.width;
									outPosition.y = touches[i].position.y / Screen.height;
									joyOut.transform.position = outPosition;
									Color inColor = joyIn.GetComponent<GUITexture>().color;
									inColor.a = 0.25f;
									joyIn.GetComponent<GUITexture>().color = inColor;
									Color outColor = joyOut.GetComponent<GUITexture>().color;
									outColor.a = 0.25f;
									joyOut.GetComponent<GUITexture>().color = outColor;
								}
								Vector3 inPosition = joyIn.transform.position;
								inPosition.x = touches[i].position.x / Screen.width;
								inPosition.y = touches[i].position.y / Screen.height;
								joyIn.transform.position = inPosition;
							}
						}
						// Any horizontal offset of the inner knob, however small, picks a
						// direction. This also runs with no touches, using the last positions; the
						// reset below centres the knob so neither branch fires then.
						if (joyIn.transform.position.x < joyOut.transform.position.x)
						{
							if (!soundPlaying && controller.isGrounded)
							{
								soundPlaying = true;
							}
							if (!left)
							{
								left = true;
								right = false;
								oldVel = controller.velocity;
								vel = new Vector3(-runSpeed * coffeeSpeed / underwaterHeight, vel.y, 0);
								goTime = 0;
							}
						}
						else if (joyIn.transform.position.x > joyOut.transform.position.x)
						{
							if (!soundPlaying && controller.isGrounded)
							{
								soundPlaying = true;
							}
							if (!right)
							{
								left = false;
								right = true;
								oldVel = controller.velocity;
								vel = new Vector3(runSpeed * coffeeSpeed / underwaterHeight, vel.y, 0);
								goTime = 0;
							}
						}
						if (Input.touchCount > 0)
						{
							Touch[] jumpTouches = Input.touches;
							for (int j = 0; j < jumpTouches.Length; j++)
							{
								// Integer arithmetic gives the jump zone: on 1920 by 1080, x above
								// 1920/6*5 = 1600 and y below 270. A touch beginning there jumps
								// with the same rules as the keyboard; its end releases the hold.
								if (!(jumpTouches[j].position.x > Screen.width / 6 * 5) || !(jumpTouches[j].position.y < Screen.height / 4))
								{
									continue;
								}
								if (jumpTouches[j].phase == TouchPhase.Began)
								{
									holdingJump = true;
									Color jumpColor = jumpButton.GetComponent<GUITexture>().color;
									jumpColor.a = 0.25f;
									jumpButton.GetComponent<GUITexture>().color = jumpColor;
									if (usingWings)
									{
										wingsJump();
									}
									if (canSecondJump && jumpPower != 0 || underwaterHeight != 1f)
									{
										jump();
										canSecondJump = false;
										BroadcastMessage("resetJump");
									}
									if (controller.isGrounded || jumpCounter < 0.15f)
									{
										jump();
										jumpCounter = 0.15f;
										if (!isToad)
										{
											canSecondJump = true;
										}
									}
								}
								if (jumpTouches[j].phase == TouchPhase.Ended)
								{
									holdingJump = false;
								}
							}
						}
						if (Input.touchCount > 0)
						{
							if (usingSwipe)
							{
								Touch[] swipeTouches = Input.touches;
								for (int k = 0; k < swipeTouches.Length; k++)
								{
									// Each touch adds deltaTime divided by the touch count, so the
									// shared counter grows by one frame's time per frame whatever
									// the number of fingers.
									touchCounter += Time.deltaTime / Input.touchCount;
									if (swipeTouches[k].phase == TouchPhase.Began)
									{
										touchCounter = 0;
										startTouch = swipeTouches[k].position;
										// Touches beginning in the left quarter, where the stick
										// is, start the counter at the 0.2 limit so they can never
										// count as swipes.
										if (swipeTouches[k].position.x < Screen.width / 4)
										{
											touchCounter = 0.2f;
										}
									}
									if (swipeTouches[k].phase != TouchPhase.Ended)
									{
										continue;
									}
									endTouch = swipeTouches[k].position;
									// A swipe must end within 0.2 seconds. Horizontal swipes need
									// more than 75 pixels but less than a third of the width,
									// under 640 on a 1920 screen; a drop of more than 100 pixels
									// clears the direction, which leads to the razor dive.
									if (!(touchCounter < 0.2f))
									{
										continue;
									}
									swipeDistance = endTouch.x - startTouch.x;
									if (swipeDistance < 0)
									{
										swipeDistance *= -1;
									}
									swiped = false;
									if (endTouch.x < startTouch.x - 75 && swipeDistance < Screen.width / 3)
									{
										swiped = true;
										left = true;
										right = false;
									}
									if (endTouch.x > startTouch.x + 75 && swipeDistance < Screen.width / 3)
									{
										swiped = true;
										left = false;
										right = true;
									}
									if (endTouch.y < startTouch.y - 100)
									{
										swiped = true;
										left = false;
										right = false;
									}
									if (swiped && !isAttacking && !isToad)
									{
										if (left || right)
										{
											if (energy >= 3 && dashPower != 0)
											{
												GetComponent<AudioSource>().PlayOneShot(dashSound);
												isAttacking = true;
												StartCoroutine(setDash());
											}
											if (energy >= 2 && dashPower == 0 && controller.isGrounded)
											{
												GetComponent<AudioSource>().PlayOneShot(dashSound);
												isAttacking = true;
												StartCoroutine(setSmallAttack());
											}
										}
										else if (energy >= 2 && !controller.isGrounded && razorPower != 0)
										{
											GetComponent<AudioSource>().PlayOneShot(dashSound);
											isAttacking = true;
											StartCoroutine(setRazor());
										}
									}
								}
							}
							if (usingButton)
							{
								Touch[] skillTouches = Input.touches;
								for (int l = 0; l < skillTouches.Length; l++)
								{
									// Skill button zone: right sixth of the screen, between a
									// quarter and three fifths of the height, for example y from
									// 270 to 648 on a 1080 screen.
									if (!(skillTouches[l].position.x > Screen.width / 6 * 5) || !(skillTouches[l].position.y > Screen.height / 4) || !(skillTouches[l].position.y < Screen.height / 5 * 3))
									{
										continue;
									}
									// didSkillButton latches on the first frame of contact so a
									// held finger fires only once; the touch's end releases it.
									if (!didSkillButton && !isToad)
									{
										didSkillButton = true;
										Color skillColor = skillButton.GetComponent<GUITexture>().color;
										skillColor.a = 0.25f;
										skillButton.GetComponent<GUITexture>().color = skillColor;
										if (left || right)
										{
											didSkillButton = true;
											if (energy >= 3 && dashPower != 0)
											{
												GetComponent<AudioSource>().PlayOneShot(dashSound);
												isAttacking = true;
												StartCoroutine(setDash());
											}
											if (energy >= 2 && dashPower == 0 && controller.isGrounded)
											{
												GetComponent<AudioSource>().PlayOneShot(dashSound);
												isAttacking = true;
												StartCoroutine(setSmallAttack());
											}
										}
										else if (energy >= 2 && !controller.isGrounded && razorPower != 0)
										{
											GetComponent<AudioSource>().PlayOneShot(dashSound);
											isAttacking = true;
											StartCoroutine(setRazor());
										}
									}
									if (skillTouches[l].phase == TouchPhase.Ended)
									{
										didSkillButton = false;
									}
								}
							}
						}
						if (Input.touchCount > 0)
						{
							Touch[] powerTouches = Input.touches;
							for (int m = 0; m < powerTouches.Length; m++)
							{
								// The power button zone, x from two thirds to four fifths of the
								// width in the bottom quarter, only dims the button image here.
								if (powerTouches[m].position.x > Screen.width / 3 * 2 && powerTouches[m].position.x < Screen.width / 5 * 4 && powerTouches[m].position.y < Screen.height / 4 && powerTouches[m].phase == TouchPhase.Began)
								{
									Color powerColor = powerButton.GetComponent<GUITexture>().color;
									powerColor.a = 0.25f;
									powerButton.GetComponent<GUITexture>().color = powerColor;
								}
							}
						}
						// Movement stops and the joystick hides when there are no touches, or when
						// the single touch is right of a third of the screen width, that is, on a
						// button rather than the stick, unless a direction key is held.
						if (!connected && (Input.touchCount == 0 && vel.x != 0 || Input.touchCount == 1 && Input.mousePosition.x > Screen.width / 3 && vel.x != 0) && !isAttacking && !Input.GetButton("key1left") && !Input.GetButton("key1right"))
						{
							Color joyInColor = joyIn.GetComponent<GUITexture>().color;
							joyInColor.a = 0;
							joyIn.GetComponent<GUITexture>().color = joyInColor;
							Color joyOutColor = joyOut.GetComponent<GUITexture>().color;
							joyOutColor.a = 0;
							joyOut.GetComponent<GUITexture>().color = joyOutColor;
							soundPlaying = false;
							runCounter = 0;
							runSpeed = origSpeed;
							isRunning = false;
							left = false;
							right = false;
							oldVel = controller.velocity;
							vel = new Vector3(0, vel.y, 0);
							goTime = 0;
							// Centring the knob on the ring makes the direction checks above see
							// equal positions on later frames.
							Vector3 resetPosition = joyIn.transform.position;
							resetPosition.x = joyOut.transform.position.x;
							resetPosition.y = joyOut.transform.position.y;
							joyIn.transform.position = resetPosition;
						}
					}
				}
				else
				{
					// A value above the 0.2 limit keeps a touch started while control is lost from
					// counting as a swipe when it ends after control returns.
					touchCounter = 0.3f;
					left = false;
					right = false;
				}
			}
		}
		else
		{
			// With the inventory open, footsteps stop and the horizontal target drops to zero,
			// while gravity and Move still run.
			GetComponent<AudioSource>().Stop();
			vel.x = 0;
			left = false;
			right = false;
		}
		if (onIce)
		{
			// transSpeed is how fast goTime rises: at 0.5 on ice a full blend from oldVel to vel
			// takes two seconds, at 4 it takes a quarter second. Ice audio plays only while the
			// target exceeds 1 unit per second either way.
			transSpeed = 0.5f;
			if (!iceSound.GetComponent<AudioSource>().isPlaying)
			{
				if (vel.x < -1 || vel.x > 1)
				{
					iceSound.GetComponent<AudioSource>().Play();
				}
			}
			if (iceSound.GetComponent<AudioSource>().isPlaying && vel.x > -1 && vel.x < 1)
			{
				iceSound.GetComponent<AudioSource>().Stop();
			}
		}
		else if (canControl)
		{
			transSpeed = 4f;
			if (iceSound.GetComponent<AudioSource>().isPlaying)
			{
				iceSound.GetComponent<AudioSource>().Stop();
			}
		}
		// Analog stick magnitude scales the target speed, floored at 0.4: an axis value of -0.25
		// gives 0.4, so a 14 target becomes 5.6. Keys and touch give 1.
		if (Input.GetAxis("p1horizontal") != 0)
		{
			axisScale = Input.GetAxis("p1horizontal");
			if (axisScale < 0)
			{
				axisScale *= -1;
			}
			if (axisScale < 0.4f)
			{
				axisScale = 0.4f;
			}
		}
		else
		{
			axisScale = 1;
		}
		goTime += Time.deltaTime * transSpeed;
		// Mathf.Lerp clamps goTime to 1, so once the blend finishes horizontal speed equals the
		// scaled target. From rest toward 14 at transSpeed 4, after 0.125 seconds goTime is 0.5
		// and the speed is 7. Move takes a displacement, hence the deltaTime factors.
		controller.Move(new Vector3(Mathf.Lerp(oldVel.x, vel.x * axisScale, goTime) * Time.deltaTime, vel.y * Time.deltaTime, 0));
	}

	public virtual void fellThroughWorld()
	{
	}

	/// <summary>
	/// Uses a fixed lift of jumpHeight over 1.65 whatever the water state, for example 14 gives
	/// about 8.5, and unlike jump also plays the jump sound.
	/// </summary>
	public virtual void wingsJump()
	{
		soundPlaying = false;
		vel.y = jumpHeight / 1.65f;
		BroadcastMessage("gotExp", 1, SendMessageOptions.DontRequireReceiver);
		GetComponent<AudioSource>().PlayOneShot(jumpSound);
		Instantiate(dust, transform.position - new Vector3(0, 1, 0), Quaternion.Euler(0, 0, 0));
	}

	/// <summary>
	/// Lift is divided by underwaterHeight: a 14 jump becomes 4 in water. Each jump broadcasts one
	/// point of experience.
	/// </summary>
	public virtual void jump()
	{
		soundPlaying = false;
		vel.y = jumpHeight / underwaterHeight;
		BroadcastMessage("gotExp", 1, SendMessageOptions.DontRequireReceiver);
		Instantiate(dust, transform.position - new Vector3(0, 1, 0), Quaternion.Euler(0, 0, 0));
	}

	/// <summary>
	/// Death blocks control from returning; the restore methods below keep the same guard.
	/// </summary>
	public virtual void getControl()
	{
		if (!isDead)
		{
			canControl = true;
		}
	}

	public virtual System.Collections.IEnumerator ceilingHit()
	{
		yield return new WaitForSeconds(0.1f);
		canCeiling = true;
	}

	/// <summary>
	/// goTime 1 skips the blend, so the dash starts at full speed: origSpeed times 2.25 over 0.75
	/// times underwaterHeight, 33 for origSpeed 11 on land, about 9.4 in water. After 0.2 seconds
	/// it stops and clears the direction flags, so moving on needs a fresh press.
	/// </summary>
	public virtual System.Collections.IEnumerator setDash()
	{
		isAttacking = true;
		goTime = 1f;
		BroadcastMessage("dashed", SendMessageOptions.DontRequireReceiver);
		if (left)
		{
			oldVel = controller.velocity;
			vel = new Vector3(-origSpeed * 2.25f / (underwaterHeight * 0.75f), vel.y, 0);
		}
		if (right)
		{
			oldVel = controller.velocity;
			vel = new Vector3(origSpeed * 2.25f / (underwaterHeight * 0.75f), vel.y, 0);
		}
		yield return new WaitForSeconds(0.2f);
		isAttacking = false;
		goTime = 0;
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		left = false;
		right = false;
	}

	/// <summary>
	/// Same shape as the dash but with a 1.3 factor, an upward hop of 8 and 0.15 seconds: origSpeed
	/// 11 gives about 19.1 sideways.
	/// </summary>
	public virtual System.Collections.IEnumerator setSmallAttack()
	{
		isAttacking = true;
		goTime = 1f;
		BroadcastMessage("smallAttack", SendMessageOptions.DontRequireReceiver);
		print(left + " | " + right);
		if (left)
		{
			oldVel = controller.velocity;
			vel = new Vector3(-origSpeed * 1.3f / (underwaterHeight * 0.75f), 8, 0);
		}
		if (right)
		{
			oldVel = controller.velocity;
			vel = new Vector3(origSpeed * 1.3f / (underwaterHeight * 0.75f), 8, 0);
		}
		yield return new WaitForSeconds(0.15f);
		isAttacking = false;
		goTime = 0;
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		left = false;
		right = false;
	}

	/// <summary>
	/// Dives straight down at origSpeed times 2.25, 24.75 for 11, not divided by underwaterHeight;
	/// gravity keeps adding to it. usingRazor makes trigger hits also send razorHit.
	/// </summary>
	public virtual System.Collections.IEnumerator setRazor()
	{
		usingRazor = true;
		goTime = 1f;
		BroadcastMessage("razorHoof", SendMessageOptions.DontRequireReceiver);
		oldVel = controller.velocity;
		vel = new Vector3(0, -origSpeed * 2.25f, 0);
		yield return new WaitForSeconds(0.2f);
		usingRazor = false;
		isAttacking = false;
		goTime = 0;
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		left = false;
		right = false;
	}

	public virtual void OnCollisionEnter(Collision other)
	{
		// After a first contact with a mesh collider, collisions between it and the player are
		// turned off.
		if (other.transform.GetComponent<Collider>().GetType() == typeof(MeshCollider))
		{
			Physics.IgnoreCollision(transform.GetComponent<Collider>(), other.transform.GetComponent<Collider>());
		}
	}

	/// <summary>
	/// Fires on every physics step while overlapping, so one attack can send hits on several
	/// consecutive steps.
	/// </summary>
	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "Enemy" || other.tag == "Friendly" || other.tag == "triggerobject")
		{
			if (isAttacking)
			{
				int hitPower;
				hitPower = 0;
				// Hit power is 1, 3 with the antler power, and 8 while venom is active regardless
				// of antlers.
				if (antlerPower == 0)
				{
					hitPower = 1;
				}
				else
				{
					hitPower = 3;
				}
				if (usingVenom)
				{
					hitPower = 8;
				}
				// Online the hit goes to every peer by RPC if the target has a NetworkView;
				// offline it is broadcast locally. A client reports itself as attacker to the
				// server, while a server or offline game passes this GameObject directly.
				if (Network.isServer || Network.isClient)
				{
					if (other.GetComponent<NetworkView>() != null)
					{
						print("attempted to send a network hit");
						other.GetComponent<NetworkView>().RPC("networkHit", RPCMode.All, new object[1]
						{
							hitPower
						});
					}
				}
				else
				{
					other.BroadcastMessage("gotHit", hitPower, SendMessageOptions.DontRequireReceiver);
				}
				if (Network.isClient)
				{
					if (other.GetComponent<NetworkView>() != null)
					{
						other.GetComponent<NetworkView>().RPC("networkTarget", RPCMode.Server, new object[0]);
					}
				}
				else
				{
					other.BroadcastMessage("hitByTarget", gameObject, SendMessageOptions.DontRequireReceiver);
				}
				if (usingRazor)
				{
					other.BroadcastMessage("razorHit", hitPower, SendMessageOptions.DontRequireReceiver);
				}
				// Positive horizontal speed means the target is hit from the right; zero or
				// negative counts as the left.
				if (controller.velocity.x > 0)
				{
					other.BroadcastMessage("hitFromRight", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					other.BroadcastMessage("hitFromLeft", SendMessageOptions.DontRequireReceiver);
				}
				// Ghost clones and trigger objects are passed through; anything else stops the
				// target and jumps the blend halfway, so speed immediately falls to half of oldVel
				// and reaches zero after another eighth of a second.
				if (other.name != "Ghost1(Clone)" && other.name != "Ghost2(Clone)" && other.tag != "triggerobject")
				{
					vel.x = 0;
					oldVel = controller.velocity;
					goTime = 0.5f;
				}
				GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
				cam.SendMessage("startShaking", 0.25f, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (other.tag == "Ramp" && controller.isGrounded)
		{
			onRamp = true;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.name == "underwater")
		{
			// Water divides gravity, jump and run speed by 3.5. On entry vertical speed is scaled
			// by 0.125, so a -20 fall becomes -2.5; the exit handler multiplies by 3.5.
			underwaterHeight = 3.5f;
			vel.y = vel.y * 0.125f;
			bubbleParticle.GetComponent<ParticleSystem>().Play();
			checkWaterSpeed();
		}
		if (other.name == "ice")
		{
			onIce = true;
		}
		// Quicksand uses the water divisor without the bubble particles and adds the -0.5 fall cap
		// through inQuickSand.
		if (other.tag == "quicksand")
		{
			print("hit quicksand");
			underwaterHeight = 3.5f;
			vel.y = vel.y * 0.125f;
			checkWaterSpeed();
			inQuickSand = true;
		}
		if (other.tag == "bouncy")
		{
			Vector3 position = transform.position;
			// Bounces only when the player's position is above the bouncer's centre plus half its
			// scale; with centre 2 and scale 1 that means above 2.5.
			if (position.y > other.transform.position.y + other.transform.localScale.y / 2)
			{
				vel.y = 30;
				goTime = 1;
				BroadcastMessage("resetJump");
			}
		}
		// Two distinct player colliders stop colliding with each other on first contact.
		if (other.tag == "Player" && other.transform.GetComponent<Collider>() != GetComponent<Collider>())
		{
			Physics.IgnoreCollision(other.transform.GetComponent<Collider>(), GetComponent<Collider>());
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "Ramp")
		{
			onRamp = false;
		}
		if (other.name == "ice")
		{
			onIce = false;
		}
		if (other.name == "underwater")
		{
			underwaterHeight = 1f;
			vel.y = vel.y * 3.5f;
			bubbleParticle.GetComponent<ParticleSystem>().Stop();
			checkWaterSpeed();
		}
		if (other.tag == "quicksand")
		{
			underwaterHeight = 1f;
			vel.y = vel.y * 3.5f;
			checkWaterSpeed();
			inQuickSand = false;
		}
	}

	/// <summary>
	/// Re-targets a held direction at origSpeed over underwaterHeight, 11 becoming about 3.1 in
	/// water and 11 again after leaving; with no direction held vel is unchanged.
	/// </summary>
	public virtual void checkWaterSpeed()
	{
		if (left)
		{
			oldVel = controller.velocity;
			vel = new Vector3(-origSpeed / underwaterHeight, vel.y, 0);
		}
		if (right)
		{
			oldVel = controller.velocity;
			vel = new Vector3(origSpeed / underwaterHeight, vel.y, 0);
		}
	}

	/// <summary>
	/// isDead is not cleared anywhere here, so every restore that checks it stays blocked; the tag
	/// change keeps anything finding the Player tag from matching.
	/// </summary>
	[RPC]
	public virtual void died()
	{
		isDead = true;
		transform.tag = "invisible";
		canControl = false;
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		goTime = 0;
	}

	/// <summary>
	/// Stops like died but leaves isDead clear, so resumeLife can hand control back.
	/// </summary>
	public virtual void fakeDeath()
	{
		canControl = false;
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		goTime = 0;
	}

	public virtual void resumeLife()
	{
		if (!isDead)
		{
			canControl = true;
			PlayerPrefs.SetInt("killedInSpikes" + saveNum, 0);
		}
	}

	/// <summary>
	/// Energy is supplied from outside and only compared against the attack costs of 2 and 3 here.
	/// </summary>
	public virtual void energyAmount(float amount)
	{
		energy = amount;
	}

	/// <summary>
	/// Has an effect only when grounded: all motion stops for 0.25 seconds, then control returns
	/// unless dead.
	/// </summary>
	[RPC]
	public virtual System.Collections.IEnumerator eatAnimation()
	{
		if (controller.isGrounded)
		{
			canControl = false;
			oldVel = controller.velocity;
			goTime = 0;
			vel = new Vector3(0, 0, 0);
			yield return new WaitForSeconds(0.25f);
			if (!isDead)
			{
				canControl = true;
			}
		}
	}

	public virtual System.Collections.IEnumerator growUp()
	{
		GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
		yield return new WaitForSeconds(1f);
		if (!isDead)
		{
			canControl = true;
		}
		checkDeerStats();
	}

	/// <summary>
	/// Maps the slot's deer type 0 to 5 to a power limit, run speed and jump height; type 3, for
	/// example, gives limit 4, speed 14 and jump 17.5. Other values leave speed and jump unchanged.
	/// origSpeed is refreshed so stops and attacks use the new base.
	/// </summary>
	public virtual void checkDeerStats()
	{
		int deerType = PlayerPrefs.GetInt("deerType" + saveNum);
		if (deerType == 0)
		{
			PlayerPrefs.SetInt("powerLimit" + saveNum, 1);
			runSpeed = 11;
			jumpHeight = 14;
		}
		if (deerType == 1)
		{
			PlayerPrefs.SetInt("powerLimit" + saveNum, 2);
			runSpeed = 12.5f;
			jumpHeight = 15;
		}
		if (deerType == 2)
		{
			PlayerPrefs.SetInt("powerLimit" + saveNum, 3);
			runSpeed = 12.5f;
			jumpHeight = 16;
		}
		if (deerType == 3)
		{
			PlayerPrefs.SetInt("powerLimit" + saveNum, 4);
			runSpeed = 14;
			jumpHeight = 17.5f;
		}
		if (deerType == 4)
		{
			PlayerPrefs.SetInt("powerLimit" + saveNum, 5);
			runSpeed = 15;
			jumpHeight = 19;
		}
		if (deerType == 5)
		{
			PlayerPrefs.SetInt("powerLimit" + saveNum, 5);
			runSpeed = 16;
			jumpHeight = 20.5f;
		}
		origSpeed = runSpeed;
		BroadcastMessage("getScale", deerType, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Reads the four unlock flags for the slot; 0 means locked and any other value unlocked.
	/// </summary>
	[RPC]
	public virtual void addPower()
	{
		dashPower = PlayerPrefs.GetInt("dashPower" + saveNum);
		jumpPower = PlayerPrefs.GetInt("jumpPower" + saveNum);
		razorPower = PlayerPrefs.GetInt("razorPower" + saveNum);
		antlerPower = PlayerPrefs.GetInt("antlerPower" + saveNum);
	}

	public virtual void usedFeather()
	{
		usingFeather = true;
		featherCounter = 0;
		featherParticle.GetComponent<ParticleSystem>().Play();
		GetComponent<AudioSource>().PlayOneShot(useItemSound);
	}

	/// <summary>
	/// Raises coffeeSpeed to 1.5 for 20 seconds and, only if already moving, re-targets the held
	/// direction: runSpeed 11 becomes 16.5, not divided by underwaterHeight here.
	/// </summary>
	public virtual void usedCoffeebean()
	{
		Vector3 velocity;
		usingCoffee = true;
		coffeeSpeed = 1.5f;
		coffeeCounter = 0;
		coffeeParticle.GetComponent<ParticleSystem>().Play();
		if (left)
		{
			oldVel = controller.velocity;
			velocity = controller.velocity;
			if (velocity.x != 0)
			{
				print("did left");
				vel.x = -runSpeed * coffeeSpeed;
			}
		}
		if (right)
		{
			oldVel = controller.velocity;
			velocity = controller.velocity;
			if (velocity.x != 0)
			{
				print("did right");
				vel.x = runSpeed * coffeeSpeed;
			}
		}
		goTime = 0;
		GetComponent<AudioSource>().PlayOneShot(useItemSound);
	}

	/// <summary>
	/// Zeroing oldVel as well as vel stops movement at once instead of blending down.
	/// </summary>
	public virtual System.Collections.IEnumerator usedDoor()
	{
		canControl = false;
		vel = new Vector3(0, 0, 0);
		oldVel = new Vector3(0, 0, 0);
		yield return new WaitForSeconds(0.5f);
		if (!isDead)
		{
			canControl = true;
		}
	}

	public virtual void usedLotus()
	{
		usingLotus = true;
		lotusCounter = 0;
		lotusParticle.GetComponent<ParticleSystem>().Play();
		GetComponent<AudioSource>().PlayOneShot(useItemSound);
	}

	public virtual void usedLuck()
	{
		usingLuck = true;
		luckCounter = 0;
		// The stored 3 remains in effect until the timer in Update writes 0 back after 30 seconds.
		PlayerPrefs.SetInt("luck" + saveNum, 3);
	}

	public virtual void usedWings()
	{
		usingWings = true;
		wingsCounter = 0;
	}

	public virtual void usedVenom()
	{
		usingVenom = true;
		venomCounter = 0;
	}

	public virtual void startedTalking()
	{
		canControl = false;
		vel = new Vector3(0, 0, 0);
		oldVel = new Vector3(0, 0, 0);
	}

	public virtual void stoppedTalking()
	{
		if (!isDead)
		{
			canControl = true;
		}
	}

	/// <summary>
	/// Does nothing if already a toad. For 10 seconds the player runs at 10, jumps 16, cannot
	/// attack or double jump, and gets an upward hop of 12. Afterwards checkDeerStats restores the
	/// deer stats and any held direction is re-targeted at the restored speed.
	/// </summary>
	public virtual System.Collections.IEnumerator turnToToad()
	{
		if (!isToad)
		{
			isToad = true;
			runSpeed = 10;
			jumpHeight = 16;
			vel.y = 12;
			GameObject gui = GameObject.Find("GUI");
			gui.BroadcastMessage("playerIsToad", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage("useToadTextures", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(10f);
			checkDeerStats();
			isToad = false;
			if (left)
			{
				oldVel = controller.velocity;
				vel = new Vector3(-runSpeed, vel.y, 0);
			}
			if (right)
			{
				oldVel = controller.velocity;
				vel = new Vector3(runSpeed, vel.y, 0);
			}
		}
	}

	/// <summary>
	/// Holds the player still for 2.6 seconds, then control returns unless dead.
	/// </summary>
	public virtual System.Collections.IEnumerator caughtInWeb()
	{
		canControl = false;
		vel = new Vector3(0, 0, 0);
		oldVel = new Vector3(0, 0, 0);
		yield return new WaitForSeconds(2.6f);
		breakFromWeb();
	}

	public virtual void breakFromWeb()
	{
		if (!isDead)
		{
			canControl = true;
		}
	}

	/// <summary>
	/// eagleGrabbed also stops Update from applying gravity, so with both velocities zero Move does
	/// not shift the player.
	/// </summary>
	public virtual void grabbedByEagle()
	{
		canControl = false;
		vel = new Vector3(0, 0, 0);
		oldVel = new Vector3(0, 0, 0);
		eagleGrabbed = true;
	}

	public virtual void eagleLetGo()
	{
		if (!isDead)
		{
			canControl = true;
		}
		eagleGrabbed = false;
	}

	public virtual void usedMoonflower()
	{
		isInvisible = true;
	}

	/// <summary>
	/// The mine flag decides which side runs the knockback: the server when it is true, a client
	/// when it is false.
	/// </summary>
	[RPC]
	public virtual void networkKnockLeft(bool mine)
	{
		if (!mine && Network.isClient)
		{
			StartCoroutine(knockbackLeft());
		}
		if (mine && Network.isServer)
		{
			StartCoroutine(knockbackLeft());
		}
	}

	/// <summary>
	/// Starts the blend from -20 toward zero with transSpeed 1, so horizontal speed falls linearly
	/// over one second; control returns at 0.75 seconds, when about -5 remains. The hop of 12 goes
	/// up.
	/// </summary>
	public virtual System.Collections.IEnumerator knockbackLeft()
	{
		canControl = false;
		vel.y = 12;
		transSpeed = 1;
		oldVel = new Vector3(-20, vel.y, 0);
		vel = new Vector3(0, vel.y, 0);
		goTime = 0;
		yield return new WaitForSeconds(0.75f);
		transSpeed = 4f;
		if (!isDead)
		{
			canControl = true;
		}
	}

	[RPC]
	public virtual void networkKnockRight(bool mine)
	{
		if (!mine && Network.isClient)
		{
			StartCoroutine(knockbackRight());
		}
		if (mine && Network.isServer)
		{
			StartCoroutine(knockbackRight());
		}
	}

	public virtual System.Collections.IEnumerator knockbackRight()
	{
		canControl = false;
		vel.y = 12;
		transSpeed = 1;
		oldVel = new Vector3(20, vel.y, 0);
		vel = new Vector3(0, vel.y, 0);
		goTime = 0;
		yield return new WaitForSeconds(0.75f);
		transSpeed = 4f;
		if (!isDead)
		{
			canControl = true;
		}
	}

	/// <summary>
	/// goTime starts at 1, so there is no horizontal blend; only the 28 upward launch and the 0.75
	/// second loss of control remain.
	/// </summary>
	public virtual System.Collections.IEnumerator knockbackUp()
	{
		canControl = false;
		vel.y = 28;
		transSpeed = 1;
		oldVel = new Vector3(0, vel.y, 0);
		vel = new Vector3(0, vel.y, 0);
		goTime = 1f;
		yield return new WaitForSeconds(0.75f);
		transSpeed = 4f;
		if (!isDead)
		{
			canControl = true;
		}
	}

	/// <summary>
	/// While set, Update skips input, timers and footstep logic.
	/// </summary>
	public virtual void inInventory()
	{
		usingInventory = true;
	}

	public virtual void leftInventory()
	{
		usingInventory = false;
	}

	/// <summary>
	/// Multiplied by 25 to 50 in Update, so 1.25 gives 31.25 to 62.5 units per second squared on
	/// land.
	/// </summary>
	public float gravity = 1.25f;
	public float runSpeed = 14f;
	public float jumpHeight = 24f;
	public AudioClip jumpSound;
	public AudioClip dashSound;
	public AudioClip useItemSound;
	public GameObject dust;
	public GameObject featherParticle;
	public GameObject lotusParticle;
	public GameObject coffeeParticle;
	public GameObject bubbleParticle;
	public GameObject iceSound;
	public bool useCheats;
	private CharacterController controller;
	private GameObject joyOut;
	private GameObject joyIn;
	private GameObject powerButton;
	private GameObject jumpButton;
	private GameObject skillButton;
	/// <summary>
	/// Blend parameter for horizontal speed, from 0 at oldVel to 1 at vel; Lerp clamps it above 1.
	/// </summary>
	private float goTime;
	private float transSpeed = 4f;
	private float runCounter;
	private float origSpeed;
	/// <summary>
	/// Horizontal start of the blend; only its x component reaches Move.
	/// </summary>
	private Vector3 oldVel;
	/// <summary>
	/// Target velocity: x is reached through the blend, y is applied directly each frame.
	/// </summary>
	private Vector3 vel;
	private bool left;
	private bool right;
	private bool canCeiling = true;
	private bool canControl;
	private bool isRunning;
	private bool isAttacking;
	private bool dir = true;
	private bool soundPlaying;
	private bool canSecondJump;
	private bool inQuickSand;
	private float energy = 10f;
	private bool onRamp;
	private int dashPower;
	private int jumpPower;
	private int antlerPower;
	private int razorPower;
	private bool usingFeather;
	private float featherCounter;
	private bool usingCoffee;
	private float coffeeCounter;
	private float coffeeSpeed = 1f;
	private bool usingLotus;
	private float lotusCounter;
	private bool usingWings;
	private float wingsCounter;
	private bool usingLuck;
	private float luckCounter;
	private bool isInvisible;
	private float invisibleCounter;
	/// <summary>
	/// A divisor, 1 on land and 3.5 in water or quicksand, applied to gravity, jumps and run speed.
	/// </summary>
	private float underwaterHeight = 1f;
	private bool isDead;
	private bool usingController;
	private RaycastHit hit;
	private bool canTeleport = true;
	private float jumpCounter;
	private bool pressedMobileJump;
	/// <summary>
	/// Time since the current touch began, used to reject swipes slower than 0.2 seconds.
	/// </summary>
	private float touchCounter;
	private Vector3 startTouch;
	private Vector3 endTouch;
	private bool usingRazor;
	private bool isToad;
	private bool eagleGrabbed;
	private bool holdingJump;
	private bool onIce;
	private int saveNum;
	private float venomCounter;
	private bool usingVenom;
	private float worldFallCount;
	private bool usingInventory;
	private bool usingMac;
	private bool usingWindows;
	private bool usingLinux;
	private bool usingSwipe;
	private bool usingButton;
	private bool didSkillButton;
	private bool buttonsActive = true;
	/// <summary>
	/// True while a joystick is listed; any touch sets it false, which enables the touch controls.
	/// </summary>
	private bool connected;
}
