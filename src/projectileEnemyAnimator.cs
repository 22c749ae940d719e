/*
 * Animates an enemy as a flipbook by swapping the renderer's texture. Each Update takes velocity
 * and grounded state from objectNetUpdate for a remote networked copy, or from the
 * CharacterController otherwise, and mirrors the sprite by direction. Unless frozen, it then
 * chooses idle, walk, run, attack or idle-move frames, all sharing counter and the frame index i.
 * Jump and fall frames are applied last so they override the ground animation. jumpAttack,
 * doAttackAnim and doIdle set a state flag and restart the counter; gotFrozen starts a timed
 * freeze.
 */
using UnityEngine;

[System.Serializable]
public class projectileEnemyAnimator : MonoBehaviour {
	
	public float frameRate = 12;
	public float idleFrameRate = 8;
	
	//if the idle moves constantly
	public bool idleIsConstant;
	public bool floatingEnemy;
	
	public Texture[] walkTextures;
	public Texture[] runTextures;
	
	public Texture[] jumpTextures;
	
	public Texture[] attackTextures;
	public Texture[] idleTextures;
	
	public Texture frozenTexture;
	
	public GameObject frozenParticle;
	
	private CharacterController controller;
	
	private float counter;
	private int i;
	
	
	private bool jumpAtk;
	private bool groundAtk;
	private bool idleMove;
	
	private float frozenCounter;
	private bool isFrozen;
	
	private float jumpCounter;
	private float fallCounter;
	
	//for online
	private objectNetUpdate syncScript;
	
	//need this for sycned values
	private Vector3 vel;
	private bool checkGrounded;
	
	private float origScale;
	
	public void Start()
	{
		origScale = transform.localScale.x;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		
		if(syncScript == null)
		syncScript = (objectNetUpdate)GetComponent(typeof(objectNetUpdate));
	}
	
	
	public void Update()
	{
		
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
		
		if( !(vel.x >= 0) )
		{
			if(transform.localScale.x != -origScale)
			{
				Vector3 scale = transform.localScale;
				scale.x = -origScale;
				transform.localScale = scale;
			}
		}
		
		if( !(vel.x <= 0) )
		{
			if(transform.localScale.x != origScale)
			{
				Vector3 scale = transform.localScale;
				scale.x = origScale;
				transform.localScale = scale;
			}
		}
		
		
		if(!isFrozen)
		{
			float speed = vel.x;
			
			//speed can NEVER be negative.
			if(speed < 0)
			speed = speed * -1;
			
			// Playback speed scales with horizontal speed: at speed 4 and frameRate 12, counter
			// grows 6 per second, so four walk textures cycle in about two thirds of a second.
			if(!jumpAtk && !groundAtk)
			counter += Time.deltaTime * speed * (frameRate/(8.0f));
			
			
			// Below 0.25 the enemy idles; a non-constant idle holds the first idle texture, while
			// a constant one loops all of them at idleFrameRate.
			if( (speed < 0.25f) && !groundAtk && !idleMove && !jumpAtk)
			{
				
				if(!idleMove && !idleIsConstant)
					GetComponent<Renderer>().material.mainTexture = idleTextures[0];
				
				
				if(idleIsConstant)
				{
					counter += Time.deltaTime * idleFrameRate;
					
					if(!(counter >= idleTextures.Length) && !(counter <= i))
					{
						GetComponent<Renderer>().material.mainTexture = idleTextures[i];
						i++;
					}
					
					if(!(counter <= idleTextures.Length))
					{
						counter = 0;
						i = 0;
					}
				}
			}
			
			
			if((speed > 0.25f) && (speed < 5) && checkGrounded && !jumpAtk && !groundAtk && !idleMove)
			{
				// Frame i is shown once counter passes it, then i advances; when counter exceeds
				// the array length both return to zero and the cycle repeats.
				if(!(counter >= walkTextures.Length) && !(counter <= i))
				{
					if(GetComponent<Renderer>().material.mainTexture != walkTextures[i])
					{
						GetComponent<Renderer>().material.mainTexture = walkTextures[i];
						i++;
					}
				}
				
				if(!(counter <= walkTextures.Length))
				{
					counter = 0;
					i = 0;
				}
			}
			
			// && binds tighter than ||, so a floating enemy uses run frames above 0.25 speed
			// whether grounded or not, unless a ground attack plays. A speed of exactly 0.25 or 5
			// matches neither walk nor run and keeps the current frame.
			if((speed > 5) && checkGrounded && !jumpAtk && !groundAtk && !idleMove || floatingEnemy && speed > 0.25f && !groundAtk)
			{
				if(!(counter >= runTextures.Length) && !(counter <= i))
				{
					if(GetComponent<Renderer>().material.mainTexture != runTextures[i])
					{
						GetComponent<Renderer>().material.mainTexture = runTextures[i];
						i++;
					}
				}
				
				if(!(counter <= runTextures.Length))
				{
					counter = 0;
					i = 0;
				}
			}
			
			
			
			//ground attack
			if(groundAtk)
			{
				// The attack plays at a fixed frameRate regardless of movement and clears
				// groundAtk after one pass, handing control back to the movement animations.
				counter += Time.deltaTime * frameRate;
				
				if(!(counter >= attackTextures.Length) && !(counter <= i))
				{
					if(GetComponent<Renderer>().material.mainTexture != attackTextures[i])
					{
						GetComponent<Renderer>().material.mainTexture = attackTextures[i];
						i++;
					}
				}
				
				if(!(counter <= attackTextures.Length))
				{
					counter = 0;
					i = 0;
					groundAtk = false;
				}
				
			}
			
			//idle move
			if(idleMove)
			{
				// An idle move plays the idle textures once at idleFrameRate, then clears
				// idleMove.
				counter += Time.deltaTime * idleFrameRate;
				
				if(!(counter >= idleTextures.Length) && !(counter <= i))
				{
					GetComponent<Renderer>().material.mainTexture = idleTextures[i];
					i++;
				}
				
				if(!(counter <= idleTextures.Length))
				{
					counter = 0;
					i = 0;
					idleMove = false;
				}
				
			}
		}
		
		else
		{
			// frozenCounter is the remaining freeze time in seconds set by gotFrozen; when it
			// drops below zero the enemy thaws and frozenParticle spawns at its position with no
			// rotation.
			frozenCounter -= Time.deltaTime;
			
			if(GetComponent<Renderer>().material.mainTexture != frozenTexture)
				GetComponent<Renderer>().material.mainTexture = frozenTexture;
			
			if(frozenCounter < 0)
			{
				isFrozen = false;
				
				Instantiate(frozenParticle, transform.position, Quaternion.Euler(0,0,0));
				
			}

		}
		

		//UPDATE FALLING AND JUMPING TO THE BOTTOM HERE TO AVOID OVERLAPPING
		if(checkGrounded)
		{
			// Resetting on the ground makes the next airtime start from its first frame; these
			// checks use vel.y, so remote copies animate from synced velocity.
			jumpCounter = 0;
			fallCounter = 0;
		}
		
		int frame = 0;
		
		if(!checkGrounded && !(vel.y <= 2))
		{
			jumpCounter += Time.deltaTime * 12;
			
			
			if(!(jumpCounter >= (jumpTextures.Length/2)) )
			{
				frame = Mathf.FloorToInt(jumpCounter);
				GetComponent<Renderer>().material.mainTexture = jumpTextures[frame];
			}
			
		}
		
		if(!checkGrounded && !(vel.y >= 2) )
		{
			fallCounter += Time.deltaTime * 12;
			
			if(!(fallCounter >= (jumpTextures.Length/2)))
			{
				frame = Mathf.FloorToInt(fallCounter);
				GetComponent<Renderer>().material.mainTexture = jumpTextures[frame + (jumpTextures.Length/2)];
			}
			
		}
		
	
	}
	
	
	public void jumpAttack()
	{
		jumpAtk = true;
		counter = 0;
		i = 0;
	}
	
	[RPC]
	public void doAttackAnim()
	{	
		groundAtk = true;
		counter = 0;
		i = 0;
	}
	
	public void doIdle()
	{
		// Constant idlers already loop idle frames, so a one-shot idle move is only started for
		// the others.
		if(!idleIsConstant)
		{
			idleMove = true;
			counter = 0;
			i = 0;
		}
	}
	
	public void gotFrozen(float amount)
	{
		isFrozen = true;
		frozenCounter = amount;
	}
	
	

	
	public void Main() { }
}
