/*
 * Animates a sprite character by swapping its material's main texture based on CharacterController
 * state. Horizontal speed picks idle, walk or run frames, and vertical speed picks rising or
 * falling jump frames. grow picks one of five baby texture sets and points the cur arrays that
 * Update reads at it; Start selects the first set. While sitting, a sit texture replaces the
 * movement frames, and eatAnimation pauses Update for 0.2 seconds while the eat texture shows.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class babyAnimator : MonoBehaviour
{
	//baby 1
	public float frameRate = 12;
	// orange lizard
		
	// Array of the different animations
	public Texture[] idleTextures;
	public Texture[] walkTextures;
	public Texture[] runTextures;
	public Texture[] jumpTextures;
	
	//baby 2
	// red lizard
		
	public Texture[] idleTextures2;
	public Texture[] walkTextures2;
	public Texture[] runTextures2;
	public Texture[] jumpTextures2;
	
	//baby 3
	//purple
	public Texture[] idleTextures3;
	public Texture[] walkTextures3;
	public Texture[] runTextures3;
	public Texture[] jumpTextures3;
	
	//baby 4
	// green
	
	public Texture[] idleTextures4;
	public Texture[] walkTextures4;
	public Texture[] runTextures4;
	public Texture[] jumpTextures4;
	
	
	//baby 5
	//albino (white)
	
	public Texture[] idleTextures5;
	public Texture[] walkTextures5;
	public Texture[] runTextures5;
	public Texture[] jumpTextures5;
	
	public Texture[] sitTextures;
	public Texture[] eatTextures;
	
	public GameObject growParticle;
	
	private bool canAnimate = true;
	
	// Character Controller - movement
	private CharacterController controller;
	
	// Counter for going through animations
	private float counter;
	/// <summary>
	/// Rising and falling frame positions, advanced at 12 per second and cleared on landing.
	/// </summary>
	private float jumpCounter;
	private float fallCounter;
	/// <summary>
	/// Seconds without horizontal movement; while grounded the first idle texture shows, and past 2
	/// seconds the second one does.
	/// </summary>
	private float idleCounter;
	private bool jumpAtk = false;
	private bool groundAtk = false;
	private int iJump;
	// Creating an empty int
	private int i;
	private bool isSitting;
	
	/// <summary>
	/// Active baby set, 0 to 4; it also indexes sitTextures and eatTextures, which need an entry
	/// for each type used.
	/// </summary>
	private int babyType;


	private Texture[] curIdle;
	private Texture[] curWalk;
	private Texture[] curRun;
	private Texture[] curJump;
	
	public virtual void  Start (){
		// Setting the character controller
		controller = (CharacterController) GetComponent (typeof(CharacterController));
		curIdle = idleTextures;
		curWalk = walkTextures;
		curRun = runTextures;
		curJump = jumpTextures;
	}
	
	public virtual void  Update (){
		if (!canAnimate) {
			return;
		}
		// Set the character controller velocity
		float velocity = controller.velocity.x;
		// Fix in case the returned value is negative
		if (velocity < 0) {
			velocity *= -1;
		}
		
		int jumpFrame;

			// Rising faster than 2 plays the first half of curJump: with 8 textures, indices 0 to
			// 3 at 12 per second, holding the last one once jumpCounter reaches 4.
			if (!controller.isGrounded) {
				if (controller.velocity.y > 2) {
					jumpCounter += Time.deltaTime *12;
					if (jumpCounter < curJump.Length / 2)
					{
						jumpFrame = Mathf.FloorToInt(jumpCounter);
						GetComponent<Renderer>().material.mainTexture = curJump[jumpFrame];
					}
				}
			}

			if (!controller.isGrounded) {
				// Below 2 plays the second half, offset by Length/2, so with 8 textures indices 4
				// to 7; a vertical speed of exactly 2 advances neither counter.
				if(controller.velocity.y < 2){
					fallCounter += Time.deltaTime *12;

					if(fallCounter < curJump.Length/2){
							
						jumpFrame = Mathf.FloorToInt(fallCounter);
						GetComponent<Renderer>().material.mainTexture = curJump[jumpFrame+curJump.Length/2];
					}	
				}
			}

		
		
			// Changing the main texture if the baby is sitting
		if (!isSitting) {

				if(velocity == 0){
					idleCounter += Time.deltaTime;
					if(controller.isGrounded && idleCounter < 2f && GetComponent<Renderer>().material.mainTexture != curIdle[0]){
						GetComponent<Renderer>().material.mainTexture = curIdle[0];
					}
					if(controller.isGrounded && idleCounter > 2f && GetComponent<Renderer>().material.mainTexture != curIdle[1]){
						GetComponent<Renderer>().material.mainTexture = curIdle[1];
					}
				}else{
					idleCounter = 0;
				}
		
				// If the character controller is touching the ground, we call the walking or running animation, and set everything to their defaults because the jumping animations are not looping 
				if(controller.isGrounded){
						jumpCounter = 0;
						fallCounter = 0;
						iJump = 0;
						if (velocity < 6)
						{
							// counter is a fractional frame position and i the next frame to show;
							// each time counter passes i that frame is shown and i advances, and
							// when counter passes the array length both wrap to 0.
							counter += Time.deltaTime*velocity*(frameRate/6);
							if(counter < curWalk.Length && counter > i && GetComponent<Renderer>().material.mainTexture != curWalk[i]){
								GetComponent<Renderer>().material.mainTexture = curWalk[i];
								i++;
							}
							if(counter > curWalk.Length){
								counter = 0;
								i = 0;
							}
						}
						
						// Above 6 the run set plays, sharing counter and i with walking, and a
						// speed of exactly 6 plays neither; types other than 0 advance a fixed 1.5
						// frames per unit of speed per second.
						if (velocity > 6)
						{
							if(babyType == 0){
								counter += Time.deltaTime*velocity*(frameRate/6);
							}else{
								counter += Time.deltaTime*velocity*1.5f;
							}
							if(counter < curRun.Length && counter > i && GetComponent<Renderer>().material.mainTexture != curRun[i]){
								GetComponent<Renderer>().material.mainTexture = curRun[i];
								i++;
							}
							if(counter > curRun.Length){
								counter = 0;
								i = 0;
							}
						}
				}
			
		//sit mode
		} else {	
			// Set after the jump section, so while sitting it overrides any airborne frame.
			GetComponent<Renderer>().material.mainTexture = sitTextures[babyType];
		}
	}
	
	public virtual void  resetJump (){
		print ("GOT RESET");
		jumpCounter = 0;
		i = 0;
	}

	/// <summary>
	/// Must run through StartCoroutine; the early return in Update keeps the eat texture on screen
	/// until canAnimate is restored.
	/// </summary>
	public virtual IEnumerator eatAnimation(){
		canAnimate = false;
		GetComponent<Renderer>().material.mainTexture = eatTextures[babyType];
		yield return new WaitForSeconds (0.2f);
		canAnimate = true;
	}
	
	public virtual void  sitDown (){
		isSitting = true;
	}
	
	public virtual void  standUp (){
		isSitting = false;
	}
	
	/// <summary>
	/// Values above 4 become 4; counter and i are kept, so the new set continues from the current
	/// frame index.
	/// </summary>
	public virtual void  grow ( int type  ){
		if(type > 4){
			type = 4;
		}
		babyType = type;


		StartCoroutine (spawnRay());

		
		
		if(babyType == 0){
			curIdle = idleTextures;
			curWalk = walkTextures;
			curRun = runTextures;
			curJump = jumpTextures;
		} 
		
		if(babyType == 1){
			curIdle = idleTextures2;
			curWalk = walkTextures2;
			curRun = runTextures2;
			curJump = jumpTextures2;
		}
		
		if(babyType == 2){
			curIdle = idleTextures3;
			curWalk = walkTextures3;
			curRun = runTextures3;
			curJump = jumpTextures3;
		}
		
		if(babyType == 3){
			curIdle = idleTextures4;
			curWalk = walkTextures4;
			curRun = runTextures4;
			curJump = jumpTextures4;
		}
		
		if(babyType == 4){
			curIdle = idleTextures5;
			curWalk = walkTextures5;
			curRun = runTextures5;
			curJump = jumpTextures5;
		}
		
		
	}

	/// <summary>
	/// Three particle copies 0.33 seconds apart, each parented so it follows the character.
	/// </summary>
	public virtual IEnumerator spawnRay(){
		GameObject growRay = (GameObject)Instantiate(growParticle, transform.position, Quaternion.Euler(-90,0,0));
		growRay.transform.parent = transform;
		yield return new WaitForSeconds (0.33f);
		GameObject growRay2 = (GameObject)Instantiate(growParticle, transform.position, Quaternion.Euler(-90,0,0));
		growRay2.transform.parent = transform;
		yield return new WaitForSeconds (0.33f);
		GameObject growRay3 = (GameObject)Instantiate(growParticle, transform.position, Quaternion.Euler(-90,0,0));
		growRay3.transform.parent = transform;
	}
}
