/*
 * Each frame picks a velocity and grounded state, flips the sprite by its x scale, and swaps the
 * renderer's main texture through frame arrays for idle, walk, run, jump, fall, attack and frozen
 * states. On a networked copy this instance does not own, both values come from syncScript;
 * otherwise they come from the CharacterController. The looping animations share one counter and
 * index i, so groundAttack and doIdle reset both before starting. gotFrozen overrides all
 * animation until its timer runs out.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class groundEnemyAnimator : MonoBehaviour {
	
	public float frameRate = 12;
	public float walkFrameRate = 12;
	public float idleFrameRate = 8;
	public bool idleIsConstant;
	
	public Texture [] walkTextures;
	public Texture [] runTextures;
	public Texture [] jumpTextures;
	public Texture [] attackTextures;
	public Texture[] idleTextures;

	public Texture frozenTexture;

	public GameObject frozenParticle;

	public objectNetUpdate syncScript;

	private CharacterController controller; 
	private float counter;
	private int i;
	private bool groundAtk;
	private bool idleMove;
	private float frozenCounter;
	private bool isFrozen;
	private float jumpCounter;
	private float fallCounter;
	private Vector3 vel;
	private bool checkGrounded = true;

	/// <summary>
	/// Facing uses origX or its negation, so the starting scale counts as positive-x facing.
	/// </summary>
	private float origX;
	
	// Use this for initialization
	void Start() {
		controller = (CharacterController) GetComponent(typeof(CharacterController));
		origX = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update() {
		if (Network.isClient || Network.isServer) {
			if (!GetComponent<NetworkView>().isMine) {
				vel = syncScript.checkVelocity ();
				checkGrounded = syncScript.checkGround ();
			} else {
				vel = controller.velocity;
				checkGrounded = controller.isGrounded;
			}
		} else {
			vel = controller.velocity;
			checkGrounded = controller.isGrounded;
		}
		if (!isFrozen) {
			
			// Holds the absolute horizontal speed.
			float vertMove = vel.x;
			if (vertMove < 0)
				vertMove *= -1;
			
			
			//some basic texture flipping
			
			if (vel.x < -.25f) {
				// Speeds between -0.25 and 0.25 keep the current facing.
				if (transform.localScale.x != -origX) {
					transform.localScale = new Vector3 (-origX, transform.localScale.y, transform.localScale.z);
				}
			}
			
			if (vel.x > .25f) {
				if (transform.localScale.x != origX) {
					transform.localScale = new Vector3 (origX, transform.localScale.y, transform.localScale.z);
				}
			}
			
			if (checkGrounded) {
				jumpCounter = 0;
				fallCounter = 0;
				if (!groundAtk && !idleMove) {
					if (vertMove == 0) {
						if (!idleIsConstant) {
							GetComponent<Renderer>().material.mainTexture = idleTextures [0];
						}
						if (idleIsConstant) {
							counter += Time.deltaTime * idleFrameRate;
							if (counter < idleTextures.Length) {
								// Frame i is shown once counter passes i. With idleFrameRate 8,
								// counter grows 0.8 in 0.1 s, so a 4-frame loop lasts 0.5 s.
								if (counter > i) {
									GetComponent<Renderer>().material.mainTexture = idleTextures [i];
									i += 1;
								}
							}
							if (counter > idleTextures.Length) {
								counter = 0;
								i = 0;
							}
						}
					}
					
					if (vertMove > .5 && vertMove < 6) { //walking
						// Walk speed scales the frame rate. At speed 4 the factor is 4/8+0.5 = 1,
						// which gives walkFrameRate; at speed 2 it is 0.75.
						counter += Time.deltaTime * walkFrameRate * (vertMove / 8 + .5f);
						if (counter < walkTextures.Length) {
							if (counter > i) {
								
								GetComponent<Renderer>().material.mainTexture = walkTextures [i];
								
								i += 1;
							}
						}
						if (counter > walkTextures.Length) {
							counter = 0;
							i = 0;
						}
					}
					
					if (vertMove > 6) { //running
						// At speed 8 with frameRate 12, counter grows 8*1.5 = 12 per second.
						counter += Time.deltaTime * vertMove * (frameRate / 8);
						if (counter < runTextures.Length) {
							if (counter > i) {
								if (GetComponent<Renderer>().material.mainTexture != runTextures [i]) {
									GetComponent<Renderer>().material.mainTexture = runTextures [i];
									i += 1;
								}
							}
						}
						if (counter > runTextures.Length) {
							counter = 0;
							i = 0;
						}
					}
				}
			}
			//jumping
			if (!checkGrounded) {
				int holdJump = 0;
				if (!groundAtk && !idleMove) {
					if (vel.y > 2) {
						jumpCounter += Time.deltaTime*12;
						// The first half of jumpTextures is for rising and the second half for
						// falling. Each counter advances 12 per second and stops changing frames
						// past its half. With 6 textures, rising shows 0–2 and falling shows 3–5.
						if (jumpCounter < jumpTextures.Length/2) {
							holdJump = Mathf.FloorToInt(jumpCounter);
							GetComponent<Renderer>().material.mainTexture = jumpTextures[holdJump];
						}
					}
					if (vel.y < -2) {
						fallCounter += Time.deltaTime*12;
						if (fallCounter < jumpTextures.Length/2) {
							holdJump = Mathf.FloorToInt(fallCounter);
							GetComponent<Renderer>().material.mainTexture = jumpTextures[holdJump+(jumpTextures.Length/2)];
						}
					}
				}
			}
			//ATTACKING ON THE GROUND
			if (groundAtk) {
				// An empty attack array ends the attack at once.
				if (attackTextures.Length != 0) {
					counter += Time.deltaTime * frameRate;
					if (counter < attackTextures.Length) {
						if (counter > i) {
							if (GetComponent<Renderer>().material.mainTexture != attackTextures [i]) {
								GetComponent<Renderer>().material.mainTexture = attackTextures [i];
								i += 1;
							}
						}
					}
				} else
					groundAtk = false;
			}
			//CHILL
			if (idleMove) {
				counter += Time.deltaTime * idleFrameRate;
				if (counter < idleTextures.Length) {
					if (counter > i) {
						GetComponent<Renderer>().material.mainTexture = idleTextures [i];
						i += 1;
					}
				}
				// The idle started by doIdle plays once and then returns control to movement
				// animation.
				if (counter > idleTextures.Length) {
					counter = 0;
					i = 0;
					idleMove = false;
				}
			}
		} else {
			frozenCounter -= Time.deltaTime;
			if (GetComponent<Renderer>().material.mainTexture != frozenTexture)
				GetComponent<Renderer>().material.mainTexture = frozenTexture;
			
			if (frozenCounter < 0) {
				isFrozen = false;
				
				// isFrozen is cleared first, so the particle spawns only once per freeze.
				Instantiate (frozenParticle, transform.position, Quaternion.Euler (0, 0, 0));
			}
		}
	}
	
	public IEnumerator groundAttack() {
		groundAtk = true;
		idleMove = false;
		counter = 0;
		i = 0;
		// Waits for one pass of the attack, for example 6 frames at 12 fps is 0.5 s. This needs
		// StartCoroutine to run.
		yield return new WaitForSeconds (attackTextures.Length/frameRate);
		groundAtk = false;
		counter = 0;
		i = 0;
	}
	
	public void doIdle() {
		// Constant idle already loops by itself, so this call is ignored then.
		if (!idleIsConstant) {
			idleMove = true;
			groundAtk = false;
			counter = 0;
			i = 0;
		}
	}
	
	public void gotFrozen(float amount) {
		isFrozen = true;
		frozenCounter = amount;
	}
	
}
