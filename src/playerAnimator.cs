/*
 * Drives a 2D deer sprite by swapping the renderer's main texture each frame from one of six
 * per-age texture sets (idle, walk, push, run, jump, misc), picked by an age index read from
 * PlayerPrefs. Update reads velocity and grounded state from the local CharacterController, or
 * from the sync script for remote network copies, then flips facing, picks jump, idle, walk, run
 * or push frames, and drives water and sand particles. One-shot actions such as attacks, death,
 * eating and growing run as coroutines that set flags Update respects. In a networked session each
 * action is re-sent as a buffered RPC so every copy plays it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class playerAnimator : MonoBehaviour {

	/// <summary>
	/// The per-age texture sets below share a layout: jump arrays hold rising frames in their first
	/// half and falling frames in their second, idle uses indices 0 and 1, and misc indices 0 to 3
	/// form a collapse sequence, 6 a razor or eat pose and 7 a dash pose.
	/// </summary>
	public Texture[] youngIdle;
	public Texture[] youngWalk;
	public Texture[] youngPush;
	public Texture[] youngRun;
	public Texture[] youngJump;
	public Texture[] youngMisc;
	
	public Texture[] teenIdle;
	public Texture[] teenWalk;
	public Texture[] teenPush;
	public Texture[] teenRun;
	public Texture[] teenJump;
	public Texture[] teenMisc;
	
	public Texture[] teen1Idle;
	public Texture[] teen1Walk;
	public Texture[] teen1Push;
	public Texture[] teen1Run;
	public Texture[] teen1Jump;
	public Texture[] teen1Misc;
	
	public Texture[] teen2Idle;
	public Texture[] teen2Walk;
	public Texture[] teen2Push;
	public Texture[] teen2Run;
	public Texture[] teen2Jump;
	public Texture[] teen2Misc;
	
	public Texture[] adultIdle;
	public Texture[] adultWalk;
	public Texture[] adultPush;
	public Texture[] adultRun;
	public Texture[] adultJump;
	public Texture[] adultMisc;
	
	public Texture[] elderIdle;
	public Texture[] elderWalk;
	public Texture[] elderPush;
	public Texture[] elderRun;
	public Texture[] elderJump;
	public Texture[] elderMisc;
	
	/// <summary>
	/// Single array substituted for every animation slot while the toad polymorph in
	/// useToadTextures is active.
	/// </summary>
	public Texture[] toadTextures;
	
	
	public GameObject waterSplash;
	public GameObject sandSplash;
	public AudioClip waterSound;
	public AudioClip sandSound;
	public GameObject growParticle;
	public GameObject razorParticle;
	public Material normalMat;
	public Material moonMat;
	public GameObject movableObjects;
	public GameObject polymorphParticle;
	public objectNetUpdate syncScript;
	
	public GameObject halo;
	
	/// <summary>
	/// Currently active texture sets; Update, the action coroutines and the toad swap all read
	/// these, and animationSwitch, networkSwitch and useToadTextures replace them.
	/// </summary>
	private Texture[] curIdle;
	private Texture[] curWalk;
	private Texture[] curPush;
	private Texture[] curRun;
	private Texture[] curJump;
	private Texture[] curMisc;
	private CharacterController controller;
	private GameObject cam;
	private bool isAttacking;
	private float jumpCounter;
	private float fallCounter;
	private bool canAnimate;
	private bool isDead;
	private bool canSplash;
	private bool canSandSplash;
	private bool onRamp;
	/// <summary>
	/// Positive world-space x scale for the current age; Update negates it to face left, dividing
	/// by the parent's x scale when the deer is parented.
	/// </summary>
	private float xScale;
	private float speed;
	/// <summary>
	/// Fractional frame position shared by run, walk and push; the field i below is the integer
	/// frame cursor it is compared against.
	/// </summary>
	private float counter;
	private float idleCounter;
	private float splashCounter;
	/// <summary>
	/// Next frame index of the run, walk or push cycle, reset with counter so a cycle change or
	/// toad swap restarts from frame 0.
	/// </summary>
	private int i;
	private int iJump;
	/// <summary>
	/// Age index 0 to 5; it selects the texture set in animationSwitch and the scale in getScale,
	/// and is saved per save slot by growUp and growElder.
	/// </summary>
	private int deerType;
	private bool usedRazor;
	private bool isPushing;
	private bool onIce;
	private bool iceAnimate;
	private float oldSpeed;
	private int saveNum;
	private Vector3 vel;
	/// <summary>
	/// Starts true so the first Update before any velocity data treats the deer as grounded rather
	/// than falling.
	/// </summary>
	private bool checkGrounded = true;
	
	/// <summary>
	/// Seconds since the last karma tint refresh; Update re-reads karma once it passes 1.
	/// </summary>
	private float karmaCounter;

	IEnumerator Start () {
		StartCoroutine(checkElderAchieve());
		// Only the offline game or the owning network copy reads the saved age; remote copies stay
		// at age 0 until a networkSwitch RPC tells them theirs.
		if (!Network.isServer && !Network.isClient) {
			saveNum = PlayerPrefs.GetInt("saveNum");
			deerType = PlayerPrefs.GetInt("deerType"+saveNum);
		}
		if (Network.isServer || Network.isClient) {
			if (GetComponent<NetworkView>().isMine) {
				saveNum = PlayerPrefs.GetInt("saveNum");
				deerType = PlayerPrefs.GetInt("deerType"+saveNum);
			}
		}
		// The young set is installed first so curMisc exists for the texture calls below even
		// before animationSwitch finishes.
		curIdle = youngIdle;
		curWalk = youngWalk;
		curPush = youngPush;
		curRun = youngRun;
		curJump = youngJump;
		curMisc = youngMisc;
		getScale(deerType);
		// Offline this fills the cur arrays right away, since no yield comes before the
		// assignments when doRay is false; networked, the owner sends a buffered networkSwitch RPC
		// instead.
		StartCoroutine(animationSwitch(false));
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		xScale = transform.localScale.x;
		controller = (CharacterController) GetComponent(typeof(CharacterController));
		// Spawns in the fully collapsed misc[3] pose and, after four seconds, plays misc frames 3
		// to 0, the reverse of the death sequence, before handing control to Update via
		// canAnimate.
		GetComponent<Renderer>().material.mainTexture = curMisc[3];
		
		yield return new WaitForSeconds(4);
		
		GetComponent<Renderer>().material.mainTexture = curMisc[2];
		yield return new WaitForSeconds(.1f);
		GetComponent<Renderer>().material.mainTexture = curMisc[1];
		yield return new WaitForSeconds(.1f);
		GetComponent<Renderer>().material.mainTexture = curMisc[0];
		yield return new WaitForSeconds(.1f);
		GetComponent<Renderer>().material.mainTexture = curIdle[0];
		yield return new WaitForSeconds(.1f);
		canAnimate = true;
	}
	
	/// <summary>
	/// Receives the top movement speed; Update treats horizontal speed above speed - 0.5 as running
	/// and anything slower as walking.
	/// </summary>
	public virtual void getSpeed (float theSpeed) {
		speed = theSpeed;
	}
	
	public virtual void Update() {
		// Remote network copies have no meaningful local controller motion, so their velocity and
		// grounded flag come from the sync script instead.
		if (Network.isClient || Network.isServer) {
			if (!GetComponent<NetworkView>().isMine) {
				vel = syncScript.checkVelocity();
				checkGrounded = syncScript.checkGround();
			}
			else {
				vel = controller.velocity;
				checkGrounded = controller.isGrounded;
			}
		}
		else {
			vel = controller.velocity;
			checkGrounded = controller.isGrounded;
		}
		
		float vSpeed = 0;
		// All sprite selection is suspended while an attack pose is held, during the start and eat
		// sequences (canAnimate false) and while dead.
		if (!isAttacking && canAnimate && !isDead) {
			// Facing flips by negating the x scale; the splash emitters are flipped too so
			// particles spray behind the deer. Zero x velocity keeps the last facing.
			if (transform.parent == null) {
				if (vel.x < 0) {
					if (transform.localScale.x != -xScale) {
						Vector3 newScale = transform.localScale;
						newScale.x = -xScale;
						transform.localScale = newScale;
						Vector3 waterScale = waterSplash.transform.localScale;
						waterScale.x = -1;
						waterSplash.transform.localScale = waterScale;
						Vector3 sandScale = sandSplash.transform.localScale;
						sandScale.x = -1;
						sandSplash.transform.localScale = sandScale;
					}
				}
				
				if (vel.x > 0) {
					if (transform.localScale.x != xScale) {
						Vector3 newScale = transform.localScale;
						newScale.x = xScale;
						transform.localScale = newScale;
						Vector3 waterScale = waterSplash.transform.localScale;
						waterScale.x = 1;
						waterSplash.transform.localScale = waterScale;
						Vector3 sandScale = sandSplash.transform.localScale;
						sandScale.x = 1;
						sandSplash.transform.localScale = sandScale;
					}
				}
			}
			else {
				if (vel.x < 0) {
					// When parented, local scale is divided by the parent's x scale so world size
					// stays xScale; e.g. xScale 2 under a parent scaled 0.5 needs local x of -4.
					if (transform.localScale.x != -xScale/transform.parent.transform.localScale.x) {
						Vector3 newScale = transform.localScale;
						newScale.x = -xScale/transform.parent.transform.localScale.x;
						transform.localScale = newScale;
						Vector3 waterScale = waterSplash.transform.localScale;
						waterScale.x = -1;
						waterSplash.transform.localScale = waterScale;
						Vector3 sandScale = sandSplash.transform.localScale;
						sandScale.x = -1;
						sandSplash.transform.localScale = sandScale;
					}
				}
				
				if (vel.x > 0) {
					if (transform.localScale.x != xScale/transform.parent.transform.localScale.x) {
						Vector3 newScale = transform.localScale;
						newScale.x = xScale/transform.parent.transform.localScale.x;
						transform.localScale = newScale;
						Vector3 waterScale = waterSplash.transform.localScale;
						waterScale.x = 1;
						waterSplash.transform.localScale = waterScale;
						Vector3 sandScale = sandSplash.transform.localScale;
						sandScale.x = 1;
						sandSplash.transform.localScale = sandScale;
					}
				}
			}
			// Jump frames are skipped on ramps, where the trigger marks the deer as effectively
			// grounded.
			if (!onRamp) {
				int i = new int();
				// Rising above 2 units per second plays the first half of curJump at 12 frames per
				// second; with 8 frames, indices 0 to 3 show over about a third of a second, then
				// the last rising frame holds.
				if (!checkGrounded && vel.y > 2) {
					jumpCounter += Time.deltaTime * 12;
					if (jumpCounter < curJump.Length/2) {
						i = Mathf.FloorToInt(jumpCounter);
						GetComponent<Renderer>().material.mainTexture = curJump[i];
					}
				}
				// Below 2 units per second upward the second half plays; with 8 frames,
				// fallCounter 0 to 3.99 maps to indices 4 to 7.
				if (!checkGrounded && vel.y < 2) {
					fallCounter += Time.deltaTime * 12;
					if (fallCounter < curJump.Length/2) {
						i = Mathf.FloorToInt(fallCounter);
						GetComponent<Renderer>().material.mainTexture = curJump[i+curJump.Length/2];
					}
				}
			}
			
			
			// Only horizontal speed matters for ground animation, taken as an absolute value.
			vSpeed = vel.x;
			if (vSpeed < 0) vSpeed *= -1;
			// On ice the deer counts as sliding when speed drops by more than 0.01 since the last
			// frame; the idle pose is then forced below instead of a walk or run frame.
			if (onIce) {
				if (vSpeed < oldSpeed-0.01f) {
					iceAnimate = true;
				}
				else {
					iceAnimate = false;
				}
				oldSpeed = vSpeed;
			}
			//idle animations
			if (vSpeed == 0 && !isPushing) {
				idleCounter += Time.deltaTime;
				if (checkGrounded && idleCounter < 2) {
					if (GetComponent<Renderer>().material.mainTexture != curIdle[0]) {
						GetComponent<Renderer>().material.mainTexture = curIdle[0];
					}
				}
				if (checkGrounded && idleCounter > 2) {
					if (GetComponent<Renderer>().material.mainTexture != curIdle[1]) {
						GetComponent<Renderer>().material.mainTexture = curIdle[1];
					}
				}
			}
			else {
				idleCounter = 0;
			}
			
			// Landing, or standing on a ramp, resets the jump and fall progress so the next jump
			// starts from its first frame.
			if (checkGrounded || onRamp) {
				jumpCounter = 0;
				fallCounter = 0;
				iJump = 0;
				// Example with speed 8: horizontal speed above 7.5 runs, between 0 and 7.5 walks;
				// exactly 7.5 picks neither and the current frame stays.
				if (vSpeed > speed-0.5f) {
					// Age 0 steps through run frames at 4 per unit of speed per second, every
					// older age at 1.5, so the young deer's legs cycle faster.
					if (deerType != 0) {
						counter += Time.deltaTime * vSpeed * 1.5f;
					}
					else {
						counter += Time.deltaTime * vSpeed * 4;
					}
					// At most one frame advances per Update: frame i is shown once counter passes
					// i, then i moves on; when counter exceeds the array length both restart at 0.
					if (counter < curRun.Length && counter > i && GetComponent<Renderer>().material.mainTexture != curRun[i]) {
						GetComponent<Renderer>().material.mainTexture = curRun[i];
						i++;
					}
					if (counter > curRun.Length) {
						counter = 0;
						i = 0;
					}
				}
				
				if (vSpeed > 0 && vSpeed < speed-0.5f && !isPushing) {
					counter += Time.deltaTime * vSpeed * 3;
					if (counter < curWalk.Length && counter > i && GetComponent<Renderer>().material.mainTexture != curWalk[i]) {
						GetComponent<Renderer>().material.mainTexture = curWalk[i];
						i++;
					}
					if (counter > curWalk.Length) {
						counter = 0;
						i = 0;
					}
				}
				
				// Push plays whenever moving inside a push trigger, at 6 frames per unit of speed
				// per second; walk is excluded above by isPushing, but running can still advance
				// the same counter.
				if (vSpeed > 0 && isPushing) {
					counter += Time.deltaTime * vSpeed * 6;
					if (counter < curPush.Length && counter > i && GetComponent<Renderer>().material.mainTexture != curPush[i]) {
						GetComponent<Renderer>().material.mainTexture = curPush[i];
						i++;
					}
					if (counter > curPush.Length) {
						counter = 0;
						i = 0;
					}
				}
				
				// Applied last so the sliding-on-ice pose overrides any walk, run or push frame
				// chosen above.
				if (iceAnimate) {
					GetComponent<Renderer>().material.mainTexture = curIdle[0];
				}
			}
		}
		
		
		//splash effects
		if (canSplash) {
			splashCounter += Time.deltaTime;
			if (vSpeed > 0.25f) {
				waterSplash.GetComponent<ParticleSystem>().Play();
				if (splashCounter > 0.5f) {
					doSplashSound();
					splashCounter = 0;
				}
			}
			else {
				waterSplash.GetComponent<ParticleSystem>().Stop();
			}
		}
		else {
			waterSplash.GetComponent<ParticleSystem>().Stop();
		}
		
		// Sand mirrors water but plays no repeating sound; both add to the same splashCounter.
		if (canSandSplash) {
			splashCounter += Time.deltaTime;
			if (vSpeed > 0.25f) {
				sandSplash.GetComponent<ParticleSystem>().Play();
			}
			else {
				sandSplash.GetComponent<ParticleSystem>().Stop();
			}
		}
		else {
			sandSplash.GetComponent<ParticleSystem>().Stop();
		}
		
		// A razor attack arms usedRazor; the impact effect and a 0.25 camera shake fire on the
		// first grounded frame, and the flag is cleared so it triggers only once.
		if (checkGrounded && usedRazor) {
			Instantiate(razorParticle, transform.position - new Vector3(0, 0.5f, 0), Quaternion.Euler(0, 0, 0));
			cam.SendMessage("startShaking", 0.25f, SendMessageOptions.DontRequireReceiver);
			usedRazor = false;
		}
		
		// Karma is re-read from PlayerPrefs once a second rather than every frame.
		karmaCounter += Time.deltaTime;
		if (karmaCounter > 1) {
			karmaCounter = 0;
			checkKarmaState();
		}
	}
	
	
	/// <summary>
	/// Tints the body and fades the halo from the saved karma of the current save slot; the rating
	/// is dark minus light karma.
	/// </summary>
	public virtual void checkKarmaState() {
		float darkKarma = PlayerPrefs.GetFloat("darkKarma"+saveNum);
		float lightKarma = PlayerPrefs.GetFloat("lightKarma"+saveNum);
		float karmaRating = darkKarma - lightKarma;
		
		// Dark-leaning karma lowers green and blue equally, leaving red; e.g. dark 60 and light 20
		// give rating 40, toChange 0.3 and green and blue 0.7. A rating of 100 reaches 0.25.
		if (karmaRating > 0) {
			float toChange = (karmaRating/100)*0.75f;
			float color = 1-toChange;
			Color bodyColor = GetComponent<Renderer>().material.color;
			bodyColor.g = color;
			GetComponent<Renderer>().material.color = bodyColor;
			float color2 = 1-toChange;
			bodyColor = GetComponent<Renderer>().material.color;
			bodyColor.b = color2;
			GetComponent<Renderer>().material.color = bodyColor;
			
			Color haloColor = halo.GetComponent<Renderer>().material.color;
			haloColor.a = 0;
			halo.GetComponent<Renderer>().material.color = haloColor;
		}
		else {
			Color bodyColor = GetComponent<Renderer>().material.color;
			bodyColor.g = 1;
			GetComponent<Renderer>().material.color = bodyColor;
			bodyColor = GetComponent<Renderer>().material.color;
			bodyColor.b = 1;
			GetComponent<Renderer>().material.color = bodyColor;
			
			if (karmaRating < -25) {
				karmaRating *= -1;
				float color = ((karmaRating-25)/100)*1;
				Color haloColor = halo.GetComponent<Renderer>().material.color;
				haloColor.a = color;
				halo.GetComponent<Renderer>().material.color = haloColor;
			}
			else {
				Color haloColor = halo.GetComponent<Renderer>().material.color;
				haloColor.a = 0;
				halo.GetComponent<Renderer>().material.color = haloColor;
			}
		}
	}
	
	/// <summary>
	/// Offline it holds the dash pose for 0.2 seconds, blocking Update's frame choice; networked it
	/// only sends the RPC, which also runs on the sender, so the pose plays through networkDash on
	/// every copy.
	/// </summary>
	public virtual IEnumerator dashed() {
		if (!Network.isServer && !Network.isClient) {
			isAttacking = true;
			GetComponent<Renderer>().material.mainTexture = curMisc[7];
			yield return new WaitForSeconds(.2f);
			isAttacking = false;
		}
		else {
			GetComponent<NetworkView>().RPC("networkDash", RPCMode.AllBuffered);
		}
	}
	
	/// <summary>
	/// Plays the same dash pose and the same networkDash RPC as dashed.
	/// </summary>
	public virtual IEnumerator smallAttack() {
		if (!Network.isServer && !Network.isClient) {
			isAttacking = true;
			GetComponent<Renderer>().material.mainTexture = curMisc[7];
			yield return new WaitForSeconds(.2f);
			isAttacking = false;
		}
		else {
			GetComponent<NetworkView>().RPC("networkDash", RPCMode.AllBuffered);
		}
	}
	
	[RPC]
	public virtual IEnumerator networkDash() {
		isAttacking = true;
		GetComponent<Renderer>().material.mainTexture = curMisc[7];
		yield return new WaitForSeconds(.2f);
		isAttacking = false;
	}
	
	/// <summary>
	/// Holds the razor pose for 0.2 seconds, then keeps usedRazor armed for another 0.5 seconds so
	/// a landing within that window triggers Update's impact effect.
	/// </summary>
	public virtual IEnumerator razorHoof() {
		if (!Network.isServer && !Network.isClient) {
			usedRazor = true;
			isAttacking = true;
			GetComponent<Renderer>().material.mainTexture = curMisc[6];
			yield return new WaitForSeconds(.2f);
			isAttacking = false;
			yield return new WaitForSeconds(.5f);
			usedRazor = false;
		}
		else {
			GetComponent<NetworkView>().RPC("networkRazor", RPCMode.AllBuffered);
		}
	}
	
	[RPC]
	public virtual IEnumerator networkRazor() {
		usedRazor = true;
		isAttacking = true;
		GetComponent<Renderer>().material.mainTexture = curMisc[6];
		yield return new WaitForSeconds(.2f);
		isAttacking = false;
		yield return new WaitForSeconds(.5f);
		usedRazor = false;
	}
	
	/// <summary>
	/// The isDead guard makes repeated calls harmless; nothing here clears isDead, so the deer
	/// stays in the final collapse frame misc[3].
	/// </summary>
	public virtual IEnumerator died() {
		if (!Network.isServer && !Network.isClient) {
			if (!isDead) {
				isDead = true;
				GetComponent<Renderer>().material.mainTexture = curMisc[0];
				yield return new WaitForSeconds(.1f);
				GetComponent<Renderer>().material.mainTexture = curMisc[1];
				yield return new WaitForSeconds(.1f);
				GetComponent<Renderer>().material.mainTexture = curMisc[2];
				yield return new WaitForSeconds(.1f);
				GetComponent<Renderer>().material.mainTexture = curMisc[3];
			}
		}
		else {
			GetComponent<NetworkView>().RPC("networkDied", RPCMode.AllBuffered);
		}
	}
	
	[RPC]
	public virtual IEnumerator networkDied() {
		if (!isDead) {
			isDead = true;
			GetComponent<Renderer>().material.mainTexture = curMisc[0];
			yield return new WaitForSeconds(.1f);
			GetComponent<Renderer>().material.mainTexture = curMisc[1];
			yield return new WaitForSeconds(.1f);
			GetComponent<Renderer>().material.mainTexture = curMisc[2];
			yield return new WaitForSeconds(.1f);
			GetComponent<Renderer>().material.mainTexture = curMisc[3];
		}
	}
	
	/// <summary>
	/// Same collapse as died, held 2.5 seconds, then reversed to misc[0] and isDead cleared so
	/// Update resumes.
	/// </summary>
	public virtual IEnumerator fakeDeath() {
		if (!Network.isServer && !Network.isClient) {
			isDead = true;
			GetComponent<Renderer>().material.mainTexture = curMisc[0];
			yield return new WaitForSeconds(.1f);
			GetComponent<Renderer>().material.mainTexture = curMisc[1];
			yield return new WaitForSeconds(.1f);
			GetComponent<Renderer>().material.mainTexture = curMisc[2];
			yield return new WaitForSeconds(.1f);
			GetComponent<Renderer>().material.mainTexture = curMisc[3];
			yield return new WaitForSeconds(2.5f);
			GetComponent<Renderer>().material.mainTexture = curMisc[2];
			yield return new WaitForSeconds(.1f);
			GetComponent<Renderer>().material.mainTexture = curMisc[1];
			yield return new WaitForSeconds(.1f);
			GetComponent<Renderer>().material.mainTexture = curMisc[0];
			isDead = false;
		}
		else {
			GetComponent<NetworkView>().RPC("networkFakeDeath", RPCMode.AllBuffered);
		}
	}
	
	[RPC]
	public virtual IEnumerator networkFakeDeath() {
		isDead = true;
		GetComponent<Renderer>().material.mainTexture = curMisc[0];
		yield return new WaitForSeconds(.1f);
		GetComponent<Renderer>().material.mainTexture = curMisc[1];
		yield return new WaitForSeconds(.1f);
		GetComponent<Renderer>().material.mainTexture = curMisc[2];
		yield return new WaitForSeconds(.1f);
		GetComponent<Renderer>().material.mainTexture = curMisc[3];
		yield return new WaitForSeconds(2.5f);
		GetComponent<Renderer>().material.mainTexture = curMisc[2];
		yield return new WaitForSeconds(.1f);
		GetComponent<Renderer>().material.mainTexture = curMisc[1];
		yield return new WaitForSeconds(.1f);
		GetComponent<Renderer>().material.mainTexture = curMisc[0];
		isDead = false;
	}
	
	/// <summary>
	/// Only runs when grounded; canAnimate is false for 0.3 seconds so Update does not overwrite
	/// the misc[6] pose.
	/// </summary>
	public virtual IEnumerator eatAnimation() {
		if (!Network.isServer && !Network.isClient) {
			if (checkGrounded) {
				canAnimate = false;
				GetComponent<Renderer>().material.mainTexture = curMisc[6];
				yield return new WaitForSeconds(.3f);
				canAnimate = true;
			}
		}
		else {
			GetComponent<NetworkView>().RPC("networkEat", RPCMode.AllBuffered);
		}
	}
	
	[RPC]
	public virtual IEnumerator networkEat() {
		if (checkGrounded) {
			canAnimate = false;
			GetComponent<Renderer>().material.mainTexture = curMisc[6];
			yield return new WaitForSeconds(.3f);
			canAnimate = true;
		}
	}
	
	/// <summary>
	/// Runs every physics step inside a ramp trigger, so the -10 degree tilt is reapplied while
	/// grounded; OnTriggerExit undoes it.
	/// </summary>
	public virtual void OnTriggerStay (Collider other) {
		if (other.tag == "Ramp" && checkGrounded) {
			onRamp = true;
			Vector3 angles = transform.eulerAngles;
			angles.z = -10;
			transform.eulerAngles = angles;
		}
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		// Layer 4 is Unity's built-in Water layer; entering it enables continuous splashing in
		// Update and fires an immediate burst of 100 particles with a sound.
		if (other.GetComponent<Collider>().gameObject.layer == 4) {
			canSplash = true;
			waterSplash.GetComponent<ParticleSystem>().Emit(100);
			doSplashSound();
		}
		// Layer 14 drives the same entry behaviour for the sand emitter.
		if (other.GetComponent<Collider>().gameObject.layer == 14) {
			canSandSplash = true;
			sandSplash.GetComponent<ParticleSystem>().Emit(100);
			doSandSound();
		}
		if (other.tag == "pushabletrigger") {
			isPushing = true;
		}
		// Ice is recognised by the trigger object's name, not a tag or layer.
		if (other.name == "ice") {
			onIce = true;
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {
		if (other.GetComponent<Collider>().gameObject.layer == 4) {
			// The exit burst is emitted from y -1, lower than the usual -0.6, and the emitter is
			// moved straight back.
			Vector3 waterPos = waterSplash.transform.localPosition;
			waterPos.y = -1;
			waterSplash.transform.localPosition = waterPos;
			waterSplash.GetComponent<ParticleSystem>().Emit(100);
			waterPos = waterSplash.transform.localPosition;
			waterPos.y = -0.6f;
			waterSplash.transform.localPosition = waterPos;
			doSplashSound();
			canSplash = false;
		}
		if (other.GetComponent<Collider>().gameObject.layer == 14) {
			Vector3 sandPos = sandSplash.transform.localPosition;
			sandPos.y = -1;
			sandSplash.transform.localPosition = sandPos;
			sandSplash.GetComponent<ParticleSystem>().Emit(100);
			sandPos = sandSplash.transform.localPosition;
			sandPos.y = -0.6f;
			sandSplash.transform.localPosition = sandPos;
			doSandSound();
			canSandSplash = false;
		}
		if (other.tag == "Ramp") {
			onRamp = false;
			Vector3 angles = transform.eulerAngles;
			angles.z = 0;
			transform.eulerAngles = angles;
		}
		if (other.tag == "pushabletrigger") {
			isPushing = false;
		}
		// Clearing iceAnimate as well stops a pending slide pose from being forced once off the
		// ice.
		if (other.name == "ice") {
			onIce = false;
			iceAnimate = false;
		}
	}
	
	/// <summary>
	/// Installs the texture sets for deerType; when doRay is true and the deer is older than age 0,
	/// idle flickers between the new and previous age's set for 30 cycles of two 0.015 second
	/// waits, about 0.9 seconds or longer depending on frame time.
	/// </summary>
	public virtual IEnumerator animationSwitch (bool doRay) {
		if (!Network.isServer && !Network.isClient) {
			Texture[] oldIdle = null;
			Texture[] oldWalk = null;
			Texture[] oldPush = null;
			Texture[] oldRun = null;
			Texture[] oldJump = null;
			Texture[] oldMisc = null;
				
			Texture[] newIdle = null;
			Texture[] newWalk = null;
			Texture[] newPush = null;
			Texture[] newRun = null;
			Texture[] newJump = null;
			Texture[] newMisc = null;
			// The grow particles start in parallel and are not waited on.
			if (doRay) StartCoroutine(spawnRay());
			// Age 0 has no previous set, so the old arrays stay null; the deerType check on the
			// flicker loop keeps them from being shown.
			if (deerType == 0) {
				curIdle = youngIdle;
				curWalk = youngWalk;
				curPush = youngPush;
				curRun = youngRun;
				curJump = youngJump;
				curMisc = youngMisc;
			}
			if (deerType == 1) {
				curIdle = teenIdle;
				curWalk = teenWalk;
				curPush = teenPush;
				curRun = teenRun;
				curJump = teenJump;
				curMisc = teenMisc;
				oldIdle = youngIdle;
				oldWalk = youngWalk;
				oldPush = youngPush;
				oldRun = youngRun;
				oldJump = youngJump;
				oldMisc = youngMisc;
			}
			if (deerType == 2) {
				curIdle = teen1Idle;
				curWalk = teen1Walk;
				curPush = teen1Push;
				curRun = teen1Run;
				curJump = teen1Jump;
				curMisc = teen1Misc;
				oldIdle = teenIdle;
				oldWalk = teenWalk;
				oldPush = teenPush;
				oldRun = teenRun;
				oldJump = teenJump;
				oldMisc = teenMisc;
			}
			if (deerType == 3) {
				curIdle = teen2Idle;
				curWalk = teen2Walk;
				curPush = teen2Push;
				curRun = teen2Run;
				curJump = teen2Jump;
				curMisc = teen2Misc;
				oldIdle = teen1Idle;
				oldWalk = teen1Walk;
				oldPush = teen1Push;
				oldRun = teen1Run;
				oldJump = teen1Jump;
				oldMisc = teen1Misc;
			}
			if (deerType == 4) {
				curIdle = adultIdle;
				curWalk = adultWalk;
				curPush = adultPush;
				curRun = adultRun;
				curJump = adultJump;
				curMisc = adultMisc;
				oldIdle = teen2Idle;
				oldWalk = teen2Walk;
				oldPush = teen2Push;
				oldRun = teen2Run;
				oldJump = teen2Jump;
				oldMisc = teen2Misc;
			}
			if (deerType == 5) {
				curIdle = elderIdle;
				curWalk = elderWalk;
				curPush = elderPush;
				curRun = elderRun;
				curJump = elderJump;
				curMisc = elderMisc;
				oldIdle = adultIdle;
				oldWalk = adultWalk;
				oldPush = adultPush;
				oldRun = adultRun;
				oldJump = adultJump;
				oldMisc = adultMisc;
			}
			
			// The chosen sets are copied aside because the flicker loop overwrites curIdle
			// repeatedly.
			newIdle = curIdle;
			newWalk = curWalk;
			newPush = curPush;
			newRun = curRun;
			newJump = curJump;
			newMisc = curMisc;
				
			if (doRay && deerType != 0) {
				int i = new int();
				for (i=0; i<30; i++) {
					curIdle = newIdle;
					yield return new WaitForSeconds(.015f);
					curIdle = oldIdle;
					yield return new WaitForSeconds(.015f);
				}
			}
			curIdle = newIdle;
			curWalk = newWalk;
			curPush = newPush;
			curRun = newRun;
			curJump = newJump;
			curMisc = newMisc;
		}
		else {
			// Only the owning copy broadcasts, and it sends the age stored in PlayerPrefs so
			// growUp's saved value reaches every peer; buffering makes late joiners apply it too.
			if (GetComponent<NetworkView>().isMine) {
				int latestType = PlayerPrefs.GetInt("deerType"+saveNum);
				GetComponent<NetworkView>().RPC("networkSwitch", RPCMode.AllBuffered, latestType, doRay);
			}
		}
	}
	
	[RPC]
	public virtual IEnumerator networkSwitch (int type, bool doRay) {
		deerType = type;
		
		Texture[] oldIdle = null;
		Texture[] oldWalk = null;
		Texture[] oldPush = null;
		Texture[] oldRun = null;
		Texture[] oldJump = null;
		Texture[] oldMisc = null;
			
		Texture[] newIdle = null;
		Texture[] newWalk = null;
		Texture[] newPush = null;
		Texture[] newRun = null;
		Texture[] newJump = null;
		Texture[] newMisc = null;
		if (doRay) StartCoroutine(spawnRay());
		if (deerType == 0) {
			curIdle = youngIdle;
			curWalk = youngWalk;
			curPush = youngPush;
			curRun = youngRun;
			curJump = youngJump;
			curMisc = youngMisc;
		}
		if (deerType == 1) {
			curIdle = teenIdle;
			curWalk = teenWalk;
			curPush = teenPush;
			curRun = teenRun;
			curJump = teenJump;
			curMisc = teenMisc;
			oldIdle = youngIdle;
			oldWalk = youngWalk;
			oldPush = youngPush;
			oldRun = youngRun;
			oldJump = youngJump;
			oldMisc = youngMisc;
		}
		if (deerType == 2) {
			curIdle = teen1Idle;
			curWalk = teen1Walk;
			curPush = teen1Push;
			curRun = teen1Run;
			curJump = teen1Jump;
			curMisc = teen1Misc;
			oldIdle = teenIdle;
			oldWalk = teenWalk;
			oldPush = teenPush;
			oldRun = teenRun;
			oldJump = teenJump;
			oldMisc = teenMisc;
		}
		if (deerType == 3) {
			curIdle = teen2Idle;
			curWalk = teen2Walk;
			curPush = teen2Push;
			curRun = teen2Run;
			curJump = teen2Jump;
			curMisc = teen2Misc;
			oldIdle = teen1Idle;
			oldWalk = teen1Walk;
			oldPush = teen1Push;
			oldRun = teen1Run;
			oldJump = teen1Jump;
			oldMisc = teen1Misc;
		}
		if (deerType == 4) {
			curIdle = adultIdle;
			curWalk = adultWalk;
			curPush = adultPush;
			curRun = adultRun;
			curJump = adultJump;
			curMisc = adultMisc;
			oldIdle = teen2Idle;
			oldWalk = teen2Walk;
			oldPush = teen2Push;
			oldRun = teen2Run;
			oldJump = teen2Jump;
			oldMisc = teen2Misc;
		}
		if (deerType == 5) {
			curIdle = elderIdle;
			curWalk = elderWalk;
			curPush = elderPush;
			curRun = elderRun;
			curJump = elderJump;
			curMisc = elderMisc;
			oldIdle = adultIdle;
			oldWalk = adultWalk;
			oldPush = adultPush;
			oldRun = adultRun;
			oldJump = adultJump;
			oldMisc = adultMisc;
		}
		
		newIdle = curIdle;
		newWalk = curWalk;
		newPush = curPush;
		newRun = curRun;
		newJump = curJump;
		newMisc = curMisc;
			
		if (doRay && deerType != 0) {
			int i = new int();
			for (i=0; i<30; i++) {
				curIdle = newIdle;
				yield return new WaitForSeconds(.015f);
				curIdle = oldIdle;
				yield return new WaitForSeconds(.015f);
			}
		}
		curIdle = newIdle;
		curWalk = newWalk;
		curPush = newPush;
		curRun = newRun;
		curJump = newJump;
		curMisc = newMisc;
	}
	
	/// <summary>
	/// Spawns three grow particles 0.33 seconds apart, each parented to the deer so they follow it;
	/// the offline and networked branches do the same.
	/// </summary>
	public virtual IEnumerator spawnRay() {
		GameObject growRay = null;
		GameObject growRay2 = null;
		GameObject growRay3 = null;
		if (!Network.isServer && !Network.isClient) {
			growRay = (GameObject) Instantiate(growParticle, transform.position, Quaternion.Euler(-90, 0, 0));
			growRay.transform.parent = transform;
			yield return new WaitForSeconds(0.33f);
			growRay2 = (GameObject) Instantiate(growParticle, transform.position, Quaternion.Euler(-90, 0, 0));
			growRay2.transform.parent = transform;
			yield return new WaitForSeconds(0.33f);
			growRay3 = (GameObject) Instantiate(growParticle, transform.position, Quaternion.Euler(-90, 0, 0));
			growRay3.transform.parent = transform;
		}
		else {
			growRay = (GameObject) Instantiate(growParticle, transform.position, Quaternion.Euler(-90, 0, 0));
			growRay.transform.parent = transform;
			yield return new WaitForSeconds(0.33f);
			growRay2 = (GameObject) Instantiate(growParticle, transform.position, Quaternion.Euler(-90, 0, 0));
			growRay2.transform.parent = transform;
			yield return new WaitForSeconds(0.33f);
			growRay3 = (GameObject) Instantiate(growParticle, transform.position, Quaternion.Euler(-90, 0, 0));
			growRay3.transform.parent = transform;
		}
	}
	
	/// <summary>
	/// Advances one age, capped at 5, saves it for the current slot and plays the switch with the
	/// grow effect; reaching age 4 schedules the adult achievement check.
	/// </summary>
	public virtual void growUp () {
		if (deerType < 5) {
			deerType++;
		}
		
		if (deerType == 4) {
			StartCoroutine(checkAdultAchieve());
		}
		
		// Saving before animationSwitch matters in network play, where the owner reads the age
		// back from PlayerPrefs to send it.
		PlayerPrefs.SetInt("deerType"+saveNum, deerType);
		
		StartCoroutine(animationSwitch(true));
	}
	
	/// <summary>
	/// Jumps straight to the last age; an age already at 5 is saved and replayed unchanged.
	/// </summary>
	public virtual void growElder () {
		if (deerType < 5) {
			deerType = 5;
		}
		
		PlayerPrefs.SetInt("deerType"+saveNum, deerType);
		
		StartCoroutine(animationSwitch(true));
	}
	
	/// <summary>
	/// After four seconds, reports the achievement once; the global PlayerPrefs flag stops later
	/// save slots from reporting it again.
	/// </summary>
	public virtual IEnumerator checkAdultAchieve() {
		yield return new WaitForSeconds(4);
		int checkNum = PlayerPrefs.GetInt("allGrownUp");
		if (checkNum == 0) {
			GameObject achObj = GameObject.Find("achievementManager");
			if (achObj != null) {
				achObj.SendMessage("completedAchievement", "allGrownUp");
			}
			PlayerPrefs.SetInt("allGrownUp", 1);
		}
	}
	
	/// <summary>
	/// Started from Start, so it checks the age six seconds after spawn and reports the elder
	/// achievement once if the deer is at age 5.
	/// </summary>
	public virtual IEnumerator checkElderAchieve() {
		yield return new WaitForSeconds(6);
		if (deerType == 5) {
			int checkNum = PlayerPrefs.GetInt("chooseElder");
			if (checkNum == 0) {
				GameObject achObj = GameObject.Find("achievementManager");
				if (achObj != null) {
					achObj.SendMessage("completedAchievement", "chooseElder");
				}
				PlayerPrefs.SetInt("chooseElder", 1);
			}
		}
	}
	
	/// <summary>
	/// Sets the sprite size for an age and moves the child movableObjects to match; every age above
	/// 0 is also lifted 0.25 units so the bigger sprite clears the ground.
	/// </summary>
	public virtual void getScale(int type) {
		if (transform.parent == null) {
			if (type != 0) {
				float newPos = transform.position.y+0.25f;
				Vector3 pos = transform.position;
				pos.y = newPos;
				transform.position = pos;
			}
			if (type == 0) {
				transform.localScale = new Vector3(2, 2, 1);
				Vector3 movablePos = movableObjects.transform.localPosition;
				movablePos.y = -0.18f;
				movableObjects.transform.localPosition = movablePos;
			}
			if (type == 1) {
				transform.localScale = new Vector3(2.2f, 2.2f, 1);
				Vector3 movablePos = movableObjects.transform.localPosition;
				movablePos.y = 0.05f;
				movableObjects.transform.localPosition = movablePos;
			}
			if (type == 2) {
				transform.localScale = new Vector3(2.3f, 2.3f, 1);
				Vector3 movablePos = movableObjects.transform.localPosition;
				movablePos.y = 0.05f;
				movableObjects.transform.localPosition = movablePos;
			}
			if (type == 3) {
				transform.localScale = new Vector3(2.45f, 2.45f, 1);
				Vector3 movablePos = movableObjects.transform.localPosition;
				movablePos.y = 0.05f;
				movableObjects.transform.localPosition = movablePos;
			}
			if (type == 4) {
				transform.localScale = new Vector3(2.6f, 2.6f, 1);
				Vector3 movablePos = movableObjects.transform.localPosition;
				movablePos.y = 0.17f;
				movableObjects.transform.localPosition = movablePos;
			}
			// Age 5 changes only the scale; movableObjects keeps its previous offset.
			if (type == 5) {
				transform.localScale = new Vector3(2.8f, 2.8f, 1);
			}
			xScale = transform.localScale.x;
		}
		else {
			if (type != 0) {
				float newPos = transform.position.y+0.25f;
				Vector3 pos = transform.position;
				pos.y = newPos;
				transform.position = pos;
			}
			// When parented, each target size is divided by the parent's scale per axis so the
			// world size matches; e.g. age 1 under a parent scaled 2 gets local x 1.165.
			if (type == 0) {
				transform.localScale = new Vector3(2/transform.parent.transform.localScale.x, 2/transform.parent.transform.localScale.y, 1/transform.parent.transform.localScale.z);
			}
			if (type == 1) {
				transform.localScale = new Vector3(2.33f/transform.parent.transform.localScale.x, 2.33f/transform.parent.transform.localScale.y, 1/transform.parent.transform.localScale.z);
			}
			if (type == 2) {
				transform.localScale = new Vector3(2.5f/transform.parent.transform.localScale.x, 2.5f/transform.parent.transform.localScale.y, 1/transform.parent.transform.localScale.z);
			}
			if (type == 3) {
				transform.localScale = new Vector3(2.8f/transform.parent.transform.localScale.x, 2.8f/transform.parent.transform.localScale.y, 1/transform.parent.transform.localScale.z);
			}
			// Multiplying back by the parent's x scale stores the world-space width, which Update
			// then divides by the parent scale when flipping.
			xScale = transform.localScale.x*transform.parent.transform.localScale.x;
		}
	}
	
	public virtual void doSplashSound() {
		GetComponent<AudioSource>().PlayOneShot(waterSound);
	}
	
	public virtual void doSandSound() {
		GetComponent<AudioSource>().PlayOneShot(sandSound);
	}
	
	//moonflower stuff
	public virtual void usedMoonflower() {
		transform.tag = "invisible";
		GetComponent<Renderer>().material = moonMat;
	}
	
	public virtual void removeMoonflower() {
		transform.tag = "Player";
		GetComponent<Renderer>().material = normalMat;
	}
	
	/// <summary>
	/// Lets other code restart the jump frames mid-air, such as after a second jump.
	/// </summary>
	public virtual void resetJump() {
		jumpCounter = 0;
		fallCounter = 0;
		iJump = 0;
	}
	
	/// <summary>
	/// Replaces every set with the toad array for ten seconds and then restores the age's sets
	/// through animationSwitch; i and counter are zeroed both times so the frame cursor cannot
	/// point past the end of the shorter or longer array.
	/// </summary>
	public virtual IEnumerator useToadTextures() {
		Instantiate(polymorphParticle, transform.position, Quaternion.Euler(0, 0, 0));
		curIdle = toadTextures;
		curWalk = toadTextures;
		curPush = toadTextures;
		curRun = toadTextures;
		curJump = toadTextures;
		curMisc = toadTextures;
		i = 0;
		counter = 0;
		
		yield return new WaitForSeconds(10);
		
		Instantiate(polymorphParticle, transform.position, Quaternion.Euler(0, 0, 0));
		StartCoroutine(animationSwitch(false));
		i = 0;
		counter = 0;
	}
}
