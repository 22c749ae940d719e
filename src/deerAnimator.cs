/*
 * Picks a sprite texture each frame for a deer from its horizontal speed: a walk cycle while
 * moving, an idle cycle while standing, with the sprite mirrored toward the direction of travel.
 * Update first reads velocity and grounded state, either from the local CharacterController or,
 * for network copies not owned here, from the objectNetUpdate component. One counter and one frame
 * index are shared by both cycles, so each cycle resumes from whatever the other left behind.
 * After an idle cycle ends, resetIdle blocks idling for a random 1.5 to 4 seconds.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class deerAnimator : MonoBehaviour
{

	public float frameRate;

	public bool canWalk;

	public Texture[] idleTextures;

	public Texture[] walkTextures;

	private CharacterController controller;

	private float counter;

	private int i;

	private bool canIdle;

	private float origX;

	private objectNetUpdate syncScript;

	private bool checkGrounded;

	private Vector3 vel;

	public deerAnimator()
	{
		this.canWalk = true;
		this.frameRate = 8f;
		this.canIdle = true;
	}

	public void Start()
	{
		this.origX = this.transform.localScale.x;
		this.controller = (CharacterController)this.GetComponent(typeof(CharacterController));
		this.syncScript = (objectNetUpdate)this.GetComponent(typeof(objectNetUpdate));
	}

	public void Update()
	{
		if (Network.isClient || Network.isServer)
		{
			if (!this.GetComponent<NetworkView>().isMine)
			{
				this.vel = this.syncScript.checkVelocity();
				this.checkGrounded = this.syncScript.checkGround();
			}
			else
			{
				this.vel = this.controller.velocity;
				this.checkGrounded = this.controller.isGrounded;
			}
		}
		else
		{
			this.vel = this.controller.velocity;
			this.checkGrounded = this.controller.isGrounded;
		}
		float speed;
		if (this.vel.x >= 0)
		{
			speed = this.vel.x;
		}
		else
		{
			speed = -this.vel.x;
		}
		float magnitude = speed;
		// A negative x velocity mirrors the sprite to x scale -2.5 and a positive one sets 2.5; at
		// exactly zero the last facing is kept.
		if (!(this.vel.x >= 0))
		{
			Vector3 scale = this.transform.localScale;
			scale.x = -2.5f;
			this.transform.localScale = scale;
		}
		if (!(this.vel.x <= 0))
		{
			Vector3 scale2 = this.transform.localScale;
			scale2.x = 2.5f;
			this.transform.localScale = scale2;
		}
		if (this.canWalk)
		{
			// The walk counter advances in proportion to speed: with frameRate 8 and speed 4 it
			// gains 16 per second, and frame i is shown once the counter passes i, at most one
			// frame per Update.
			this.counter += Time.deltaTime * magnitude * (this.frameRate / 2f);
			if (magnitude == 0f && this.canIdle)
			{
				// Standing still, the counter grows at frameRate; with 5 idle textures, frames 0
				// to 3 play while it stays below 4, and passing 4 resets counter and index and
				// starts the idle cooldown.
				this.counter += Time.deltaTime * this.frameRate;
				if (!((float)this.counter >= (float)this.idleTextures.Length - 1f) && !((float)this.counter <= (float)this.i))
				{
					this.GetComponent<Renderer>().material.mainTexture = this.idleTextures[this.i];
					this.i++;
				}
				if (!((float)this.counter <= (float)this.idleTextures.Length - 1f))
				{
					this.counter = 0;
					this.i = 0;
					this.canIdle = false;
					this.StartCoroutine_Auto(this.resetIdle());
				}
			}
			// Speeds of 0.1 or less show no walk frame, so a slow drift above zero neither walks
			// nor idles.
			if (!(magnitude <= 0.1f))
			{
				if (!((float)this.counter >= (float)this.walkTextures.Length) && !((float)this.counter <= (float)this.i) && !(this.GetComponent<Renderer>().material.mainTexture == this.walkTextures[this.i]))
				{
					this.GetComponent<Renderer>().material.mainTexture = this.walkTextures[this.i];
					this.i++;
				}
				// Once the counter passes the walk texture count the cycle wraps back to frame 0.
				if (!((float)this.counter <= (float)this.walkTextures.Length))
				{
					this.counter = 0;
					this.i = 0;
				}
			}
		}
		else if (this.canIdle)
		{
			this.counter += Time.deltaTime * this.frameRate;
			if (!((float)this.counter >= (float)this.idleTextures.Length - 1f) && !((float)this.counter <= (float)this.i))
			{
				this.GetComponent<Renderer>().material.mainTexture = this.idleTextures[this.i];
				this.i++;
			}
			if (!((float)this.counter <= (float)this.idleTextures.Length - 1f))
			{
				this.counter = 0;
				this.i = 0;
				this.canIdle = false;
				this.StartCoroutine_Auto(this.resetIdle());
			}
		}
	}

	public void finished()
	{
		this.canWalk = true;
	}

	public IEnumerator resetIdle()
	{
		float idleTime = UnityEngine.Random.Range(1.5f, 4f);
		yield return new WaitForSeconds(idleTime);
		this.canIdle = true;
	}
}
