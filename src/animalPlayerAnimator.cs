using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Swaps the renderer's main texture frame by frame from the CharacterController's velocity and
/// grounded state, and drives a water-splash particle system and sound while the object is inside
/// layer-4 triggers.
/// </summary>
[Serializable]
public class animalPlayerAnimator : MonoBehaviour
{
	/// <summary>
	/// Scales how fast run frames advance. It is multiplied by horizontal speed divided by 6, so at
	/// speed 6 the run cycle advances frameRate frames per second.
	/// </summary>
	public float frameRate = 8f;
	public float attackFrameRate = 8f;
	public Texture[] idleTextures;
	public Texture[] runTextures;
	public Texture[] jumpTextures;
	public Texture[] attackTextures;
	/// <summary>
	/// Needs at least four entries whenever it is non-empty. Start plays indices 3 down to 0, and
	/// died plays 0 up to 3.
	/// </summary>
	public Texture[] resTextures;
	public Texture eatTexture;
	public GameObject waterSplash;
	public AudioClip waterSound;
	private CharacterController controller;
	private GameObject cam;
	private bool isAttacking;
	private float jumpCounter;
	private float fallCounter;
	private float attackCounter;
	private bool canAnimate = false;
	private bool isDead;
	private bool canSplash;
	private bool onRamp;
	/// <summary>
	/// The starting x scale, taken as facing right. Its negation faces left.
	/// </summary>
	private float xScale;
	private float speed;
	private float counter;
	private float idleCounter;
	private float splashCounter;
	/// <summary>
	/// Frame index shared by the run and attack animations. attacked zeroes it at start and end so
	/// one cycle never resumes from the other's position.
	/// </summary>
	private int i;
	private int iJump;
	private int deerType;
	private bool usedRazor;
	private bool isPushing;
	private int saveNum;

	/// <summary>
	/// Runs as a coroutine. With resTextures present it shows frames 3, 2, 1, 0 and then idle over
	/// about 4.4 seconds, and only then lets Update animate movement.
	/// </summary>
	public IEnumerator Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		deerType = PlayerPrefs.GetInt("deerType" + saveNum);
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		xScale = transform.localScale.x;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		if (((Array)(object)resTextures).Length != 0)
		{
			GetComponent<Renderer>().material.mainTexture = resTextures[3];
			yield return (object)new WaitForSeconds(4f);
			GetComponent<Renderer>().material.mainTexture = resTextures[2];
			yield return (object)new WaitForSeconds(0.1f);
			GetComponent<Renderer>().material.mainTexture = resTextures[1];
			yield return (object)new WaitForSeconds(0.1f);
			GetComponent<Renderer>().material.mainTexture = resTextures[0];
			yield return (object)new WaitForSeconds(0.1f);
			GetComponent<Renderer>().material.mainTexture = idleTextures[0];
			yield return (object)new WaitForSeconds(0.1f);
		}
		canAnimate = true;
	}

	public virtual void getSpeed(float theSpeed)
	{
		speed = theSpeed;
	}

	public virtual void Update()
	{
		int frameIndex = 0;
		float horizontalSpeed = default(float);
		// Facing, jump, idle and run frames only update after Start finishes, outside an attack
		// and before death. The attack and splash sections below run regardless.
		if (!isAttacking && canAnimate && !isDead)
		{
			// Under a parent, the x scale is divided by the parent's x scale to keep world width
			// at xScale. For example, xScale 2 with parent scale 0.5 gives local 4.
			if ((Object)transform.parent == (Object)null)
			{
				if (controller.velocity.x < 0)
				{
					if (transform.localScale.x != 0f - xScale)
					{
						float scaleX = 0f - xScale;
						Vector3 localScale = transform.localScale;
						localScale.x = scaleX;
						transform.localScale = localScale;
						// The splash's x scale is set to -1 or 1 so the particle emitter mirrors
						// with the sprite.
						int splashDirection = -1;
						Vector3 splashScale = waterSplash.transform.localScale;
						splashDirection = (int)(splashScale.x = (int)splashDirection);
						waterSplash.transform.localScale = splashScale;
					}
				}
				if (controller.velocity.x > 0)
				{
					if (transform.localScale.x != xScale)
					{
						float scaleX = xScale;
						Vector3 localScale = transform.localScale;
						localScale.x = scaleX;
						transform.localScale = localScale;
						int splashDirection = 1;
						Vector3 splashScale = waterSplash.transform.localScale;
						splashDirection = (int)(splashScale.x = (int)splashDirection);
						waterSplash.transform.localScale = splashScale;
					}
				}
			}
			else
			{
				if (controller.velocity.x < 0)
				{
					if (transform.localScale.x != 0f - xScale / transform.parent.transform.localScale.x)
					{
						float scaleX = 0f - xScale / transform.parent.transform.localScale.x;
						Vector3 localScale = transform.localScale;
						localScale.x = scaleX;
						transform.localScale = localScale;
						int splashDirection = -1;
						Vector3 splashScale = waterSplash.transform.localScale;
						splashDirection = (int)(splashScale.x = (int)splashDirection);
						waterSplash.transform.localScale = splashScale;
					}
				}
				if (controller.velocity.x > 0)
				{
					if (transform.localScale.x != xScale / transform.parent.transform.localScale.x)
					{
						float scaleX = xScale / transform.parent.transform.localScale.x;
						Vector3 localScale = transform.localScale;
						localScale.x = scaleX;
						transform.localScale = localScale;
						int splashDirection = 1;
						Vector3 splashScale = waterSplash.transform.localScale;
						splashDirection = (int)(splashScale.x = (int)splashDirection);
						waterSplash.transform.localScale = splashScale;
					}
				}
			}
			if (!onRamp)
			{
				frameIndex = default(int);
				// Rising (vy > 2) uses the first half of jumpTextures and falling uses the second
				// half. Counters advance 12 per second and stop changing frames at the half's end.
				// With 8 textures, the rise shows frames 0 to 3 and then holds after about 0.33 s.
				// A vy of exactly 2 matches neither branch.
				if (!controller.isGrounded && controller.velocity.y > 2)
				{
					jumpCounter += Time.deltaTime * 12;
					if (jumpCounter < ((Array)(object)jumpTextures).Length / 2)
					{
						frameIndex = Mathf.FloorToInt(jumpCounter);
						GetComponent<Renderer>().material.mainTexture = jumpTextures[frameIndex];
					}
				}
				if (!controller.isGrounded && controller.velocity.y < 2)
				{
					fallCounter += Time.deltaTime * 12;
					if (fallCounter < ((Array)(object)jumpTextures).Length / 2)
					{
						frameIndex = Mathf.FloorToInt(fallCounter);
						GetComponent<Renderer>().material.mainTexture = jumpTextures[frameIndex + ((Array)(object)jumpTextures).Length / 2];
					}
				}
			}
			horizontalSpeed = controller.velocity.x;
			if (horizontalSpeed < 0)
			{
				horizontalSpeed *= -1f;
			}
			// Standing still on the ground shows idleTextures[0] for the first 2 seconds, then
			// idleTextures[1]. Pushing counts as moving, so idle never shows and the counter
			// resets.
			if (horizontalSpeed == 0f && !isPushing)
			{
				idleCounter += Time.deltaTime;
				if (controller.isGrounded && idleCounter < 2f && (Object)GetComponent<Renderer>().material.mainTexture != (Object)idleTextures[0])
				{
					GetComponent<Renderer>().material.mainTexture = idleTextures[0];
				}
				if (controller.isGrounded && idleCounter > 2f && (Object)GetComponent<Renderer>().material.mainTexture != (Object)idleTextures[1])
				{
					GetComponent<Renderer>().material.mainTexture = idleTextures[1];
				}
			}
			else
			{
				idleCounter = 0f;
			}
			// Touching ground or a ramp zeroes the jump counters so the next jump starts from its
			// first frame.
			if (controller.isGrounded || onRamp)
			{
				jumpCounter = 0f;
				fallCounter = 0f;
				iJump = 0;
				if (horizontalSpeed > 0.5f)
				{
					// counter accumulates fractional frames. When it passes i, frame i shows and i
					// advances. For example, speed 6 with frameRate 8 gives 8 frames per second.
					// Once counter exceeds the frame count, both counter and i wrap to 0.
					counter += Time.deltaTime * horizontalSpeed * (frameRate / 6f);
					if ((double)counter < ((Array)(object)runTextures).Length && (double)counter > (double)i && (Object)GetComponent<Renderer>().material.mainTexture != (Object)runTextures[i])
					{
						GetComponent<Renderer>().material.mainTexture = runTextures[i];
						i++;
					}
					if ((double)counter > ((Array)(object)runTextures).Length)
					{
						counter = 0f;
						i = 0;
					}
				}
			}
		}
		if (isAttacking)
		{
			attackCounter += Time.deltaTime * attackFrameRate;
			// Attack frames play once. The i bound stops at the last frame, which holds until
			// attacked clears isAttacking.
			if ((double)attackCounter < ((Array)(object)attackTextures).Length && (double)attackCounter > (double)i && i < ((Array)(object)attackTextures).Length)
			{
				GetComponent<Renderer>().material.mainTexture = attackTextures[i];
				i++;
			}
		}
		// horizontalSpeed is only set in the movement block, so during an attack or after death it
		// stays 0 and the splash stops. In water, particles play above 0.25 speed and the sound
		// repeats at most every 0.5 s.
		if (canSplash)
		{
			splashCounter += Time.deltaTime;
			if (horizontalSpeed > 0.25f)
			{
				waterSplash.GetComponent<ParticleSystem>().Play();
				if (splashCounter > 0.5f)
				{
					doSplashSound();
					splashCounter = 0f;
				}
			}
			else
			{
				waterSplash.GetComponent<ParticleSystem>().Stop();
			}
		}
		else
		{
			waterSplash.GetComponent<ParticleSystem>().Stop();
		}
	}

	/// <summary>
	/// Started as a coroutine with the attack's duration. Resetting counter on exit makes the run
	/// cycle restart from frame 0.
	/// </summary>
	public virtual IEnumerator attacked(float dur)
	{
		attackCounter = 0f;
		isAttacking = true;
		i = 0;
		yield return (object)new WaitForSeconds(dur);
		isAttacking = false;
		counter = 0f;
		i = 0;
	}

	/// <summary>
	/// Plays the reverse of Start's sequence. The isDead guard makes repeat calls do nothing, and
	/// nothing here clears isDead, so movement frames stop for good.
	/// </summary>
	public virtual IEnumerator died()
	{
		if (!isDead)
		{
			isDead = true;
			GetComponent<Renderer>().material.mainTexture = resTextures[0];
			yield return (object)new WaitForSeconds(0.1f);
			GetComponent<Renderer>().material.mainTexture = resTextures[1];
			yield return (object)new WaitForSeconds(0.1f);
			GetComponent<Renderer>().material.mainTexture = resTextures[2];
			yield return (object)new WaitForSeconds(0.1f);
			GetComponent<Renderer>().material.mainTexture = resTextures[3];
		}
	}

	/// <summary>
	/// Only works on the ground. It suspends movement frames for 0.3 s so Update cannot overwrite
	/// the eat frame.
	/// </summary>
	public virtual IEnumerator eatAnimation()
	{
		if (controller.isGrounded)
		{
			canAnimate = false;
			GetComponent<Renderer>().material.mainTexture = eatTexture;
			yield return (object)new WaitForSeconds(0.3f);
			canAnimate = true;
		}
	}

	/// <summary>
	/// Uses Stay rather than Enter, so the tilt of -10 degrees on z applies as soon as the
	/// controller becomes grounded inside the ramp trigger.
	/// </summary>
	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "Ramp" && controller.isGrounded)
		{
			onRamp = true;
			int angle = -10;
			Vector3 eulerAngles = transform.eulerAngles;
			eulerAngles.z = angle;
			transform.eulerAngles = eulerAngles;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Entering a layer-4 trigger enables running splashes and fires a 100-particle burst with
		// a sound.
		if (other.GetComponent<Collider>().gameObject.layer == 4)
		{
			canSplash = true;
			waterSplash.GetComponent<ParticleSystem>().Emit(100);
			doSplashSound();
		}
		if (other.tag == "pushabletrigger")
		{
			isPushing = true;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.GetComponent<Collider>().gameObject.layer == 4)
		{
			// Emit spawns particles at the current position, so the exit burst appears at y -1
			// before the emitter returns to its resting y of -0.6.
			int splashY = -1;
			Vector3 splashPosition = waterSplash.transform.localPosition;
			splashPosition.y = splashY;
			waterSplash.transform.localPosition = splashPosition;
			waterSplash.GetComponent<ParticleSystem>().Emit(100);
			float restY = -0.6f;
			Vector3 restPosition = waterSplash.transform.localPosition;
			restPosition.y = restY;
			waterSplash.transform.localPosition = restPosition;
			doSplashSound();
			canSplash = false;
		}
		// Leaving the ramp clears the flag and restores an upright z rotation.
		if (other.tag == "Ramp")
		{
			onRamp = false;
			int angle = 0;
			Vector3 eulerAngles = transform.eulerAngles;
			eulerAngles.z = angle;
			transform.eulerAngles = eulerAngles;
		}
		if (other.tag == "pushabletrigger")
		{
			isPushing = false;
		}
	}

	public virtual void doSplashSound()
	{
		GetComponent<AudioSource>().PlayOneShot(waterSound);
	}

	/// <summary>
	/// Lets other code restart the jump frames the same way landing does.
	/// </summary>
	public virtual void resetJump()
	{
		jumpCounter = 0f;
		fallCounter = 0f;
		iJump = 0;
	}

	public virtual void Main()
	{
	}
}
