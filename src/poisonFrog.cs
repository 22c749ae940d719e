/*
 * Moves and animates a hopping enemy driven by a CharacterController. Start caches components and
 * holds off jumping for a random 1 to 3 seconds. Each Update reads velocity and grounded state,
 * from objectNetUpdate on a remote networked copy or from the controller otherwise. It then picks
 * a jump or fall frame and mirrors the sprite by direction. Only the server or an offline game
 * then applies gravity, calls chooseJump and moves the controller by newVel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class poisonFrog : MonoBehaviour {
	
	
	public Texture[] idleTextures;
	public Texture[] jumpTextures;
	public float jumpHeight = 22;

	public AudioClip jumpSound;

	private CharacterController controller;
	private objectNetUpdate syncScript;
	
	private bool checkGrounded;
	
	private Vector3 vel;
	
	private Vector3 newVel;
	
	private bool jumpLeft;
	private bool jumpRight;
	
	private float jumpCounter;
	private float fallCounter;
	
	private float jumpDelay;
	private float origX;
	private bool canJump;

	
	public IEnumerator Start () 
	{		
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		syncScript = (objectNetUpdate)GetComponent(typeof(objectNetUpdate));
		
		origX = transform.localScale.x;
		
		float delayStart = Random.Range(1.0f, 3.0f);
		yield return new WaitForSeconds (delayStart);
		canJump = true;
	}
	
	public void Update () {
		
		if(Network.isClient || Network.isServer)
		{
			//is this mine?
			if(!GetComponent<NetworkView>().isMine)
			{
				vel = syncScript.checkVelocity();
				checkGrounded = syncScript.checkGround();
			}
			else
			{
				vel = controller.velocity;
				checkGrounded = controller.isGrounded;
			}
		}
		else
		{
			vel = controller.velocity;
			checkGrounded = controller.isGrounded;
		}
		
		
		int counter = 0;
		
		// The first half of jumpTextures holds rising frames and the second half falling ones.
		// With 8 textures, rising shows indices 0 to 3 and falling shows 4 to 7, each run lasting
		// about a third of a second at 12 frames per second.
		if(!checkGrounded && !(newVel.y <= 2))
		{
			jumpCounter += Time.deltaTime * 12;
			
			
			if(!(jumpCounter >= (jumpTextures.Length/2)) )
			{
				counter = Mathf.FloorToInt(jumpCounter);
				GetComponent<Renderer>().material.mainTexture = jumpTextures[counter];
			}
			
		}
		
		if(!checkGrounded && !(newVel.y >= 2) )
		{
			fallCounter += Time.deltaTime * 12;
			
			if(!(fallCounter >= (jumpTextures.Length/2)))
			{
				counter = Mathf.FloorToInt(fallCounter);
				GetComponent<Renderer>().material.mainTexture = jumpTextures[counter + (jumpTextures.Length/2)];
			}
			
		}
		
		// Negative x velocity mirrors the sprite, positive restores it, and zero keeps the last
		// facing.
		if( !(vel.x >= 0) )
		{
			Vector3 scale = transform.localScale;
			scale.x = -origX;
			transform.localScale = scale;
		}
		
		if( !(vel.x <= 0) )
		{
			Vector3 scale = transform.localScale;
			scale.x = origX;
			transform.localScale = scale;
		}
		
		// Hitting a wall reverses the horizontal velocity.
		if( (controller.collisionFlags & CollisionFlags.Sides) != 0)
		{
			newVel.x = newVel.x * -1;
		}
		
		if(Network.isServer || (!Network.isServer && !Network.isClient) )
		{
			//gravity
			if(!checkGrounded)
			newVel.y = (newVel.y - (50*Time.deltaTime) );
			
			//if grounded, choose random jump direction every now and then
			if(checkGrounded)
			{
				// Landing resets both frame counters and stops sideways motion; jumpDelay counts
				// grounded time, so a jump is tried only after more than a second on the ground.
				jumpCounter = 0;
				fallCounter = 0;
				newVel.x = 0;
				
				jumpDelay += Time.deltaTime;
				
				if(jumpDelay > 1.0 && canJump)
				{
					chooseJump();
				}

			}
			
			
			//define and call movement here
			controller.Move(new Vector3(newVel.x*Time.deltaTime, newVel.y*Time.deltaTime, 0.0f) );
		}
	}
	
	
	
	public void chooseJump()
	{
		// Integer Random.Range excludes 3, giving 0, 1 or 2. Choices 0 and 1 jump only if they
		// differ from the previous such choice; otherwise nothing happens and the grounded Update
		// tries again next frame.
		int randomJump = Random.Range(0,3);
		
		if(randomJump == 0)
		{
			if(!jumpLeft)
			{
				jumpLeft = true;
				jumpRight = false;
				
				newVel = new Vector3(0,jumpHeight,0);
				jumpDelay = 0;
				
				GetComponent<AudioSource>().PlayOneShot(jumpSound);
			}
		}
		
		if(randomJump == 1)
		{
			if(!jumpRight)
			{
				jumpLeft = false;
				jumpRight = true;
				
				newVel = new Vector3(0,jumpHeight,0);
				jumpDelay = 0;
				
				GetComponent<AudioSource>().PlayOneShot(jumpSound);
			}
		}
		if(randomJump == 2)
		{
			newVel = new Vector3(0,jumpHeight,0);
			jumpDelay = 0;
			
			GetComponent<AudioSource>().PlayOneShot(jumpSound);
		}
	}
	
	public void Main () {}
}
