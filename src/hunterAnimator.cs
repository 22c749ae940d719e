using UnityEngine;
using System.Collections;

[System.Serializable]
public class hunterAnimator : MonoBehaviour {

// This script simply goes through an array of textures with
// each texture representing a frame of animation passed to the
// object that this script is attatched to

// This is the framerate that the animation will run at, and by default
// it is set to twelve frames per second, but you can experiment with
// this figure by assigning a new value via the inspector
public float frameRate			= 12;

public Texture[] walkTextures;
public Texture[] runTextures;
public Texture[] jumpTextures;
public Texture[] attackTextures;
public Texture[] idleTextures;
public Texture frozenTexture;
public GameObject frozenParticle;

private CharacterController controller;

// This stores a number to count the seconds which should pass since
// the animation began

// Technically, you are replacing the Texture2D of the current material
// assigned to the gameobject at a determined rate using a simple counter
// and an image array, in sequential order from top to bottom
private float counter 	= 0;
private int i             = 0;
private bool jumpAtk;
private bool groundAtk;
private bool groundEnding;
private bool idleMove;
private float frozenCounter;
private bool isFrozen;
private bool isAggro;

private objectNetUpdate syncScript;

private Vector3 vel;
private bool checkGrounded;
private float origX;

// Initialize the game
public void  Start (){
	controller = (CharacterController)GetComponent(typeof(CharacterController));

	if(syncScript == null){
		syncScript = (objectNetUpdate)GetComponent(typeof(objectNetUpdate));
	}

	origX = transform.localScale.x;
}

// Update every frame
public void  Update (){
	// Online, only the owner reads its own CharacterController; other copies take velocity and
	// grounding from the sync script, so the sprite follows the synced motion.
	if(Network.isClient || Network.isServer){
		if(!GetComponent<NetworkView>().isMine){
			vel = syncScript.checkVelocity();
			checkGrounded = syncScript.checkGround();
		}
		else{
			vel = controller.velocity;
			checkGrounded = controller.isGrounded;
		}
	}
	else{
		vel = controller.velocity;
		checkGrounded = controller.isGrounded;
	}

	// A 0.25 dead zone keeps the sprite from flipping back and forth while velocity jitters around
	// zero.
	if(vel.x < -0.25f){
		if(transform.localScale.x != -origX){
			Vector3 scale = transform.localScale;
			scale.x = -origX;
			transform.localScale = scale;
		}
	}
	if(vel.x > 0.25f){
		if(transform.localScale.x != origX){
			Vector3 scale = transform.localScale;
			scale.x = origX;
			transform.localScale = scale;
		}
	}	

	if(!isFrozen){
		float speed = vel.x;

		if(speed < 0){
			speed *= -1;
		}

		if(!jumpAtk && !groundAtk){
			if(speed > 0.25f){
				// Count the seconds which pass with respect to time, and use
				// the total number of frames to be played as a measurement
				// of seconds elapsed since the animation began
				counter += Time.deltaTime * speed * (frameRate/8);
			}
		}

		if(speed < 0.25f && !isAggro){
			counter += Time.deltaTime * frameRate/2;
			// The index i only moves forward once counter has passed it, so each whole unit of
			// counter shows one frame; counter 2.3 with i at 2 shows frame 2 and moves i to 3.
			if(counter < idleTextures.Length && counter > i){
				GetComponent<Renderer>().material.mainTexture = idleTextures[i];
				i++;
			}

			if(counter > idleTextures.Length){
				counter = 0;
				i = 0;
			}

		}

		// While aggro and standing still, the first attack frame is held as a ready pose.
		if(speed < 0.25f && isAggro && !groundAtk){
			GetComponent<Renderer>().material.mainTexture = attackTextures[0];
		}

		if(speed > 0.25f && speed < 4 && checkGrounded && !jumpAtk && !groundAtk && !idleMove){
			if(counter < walkTextures.Length && counter > i){
				if(GetComponent<Renderer>().material.mainTexture != walkTextures[i]){
					GetComponent<Renderer>().material.mainTexture = walkTextures[i];
					i++;
				}
			}

			if(counter > walkTextures.Length){
				counter = 0;
				i = 0;
			}
		}

		if(speed > 4 && checkGrounded && !jumpAtk && !groundAtk && !idleMove){
			if(counter < runTextures.Length && counter > i){
				if(GetComponent<Renderer>().material.mainTexture != runTextures[i]){
					GetComponent<Renderer>().material.mainTexture = runTextures[i];
					i++;
				}
			}

			if(counter > runTextures.Length){
				counter = 0;
				i = 0;
			}
		}

		if(groundAtk){
			counter += Time.deltaTime * frameRate;
			if(counter < attackTextures.Length && counter > i){
				GetComponent<Renderer>().material.mainTexture = attackTextures[i];
				if(counter < attackTextures.Length){
					i++;
				}
			}

			// groundEnding stops a second endGroundAttack coroutine from starting on later frames
			// while the first one is still waiting.
			if(counter > attackTextures.Length && !groundEnding){
				groundEnding = true;
				StartCoroutine(endGroundAttack());
			}

		}


		if(idleMove){
			counter += Time.deltaTime * frameRate;
			if(counter < idleTextures.Length && counter > i){
				if(GetComponent<Renderer>().material.mainTexture != idleTextures[i]){
					GetComponent<Renderer>().material.mainTexture = idleTextures[i];
					i++;
				}
			}

			if(counter > idleTextures.Length){
				counter = 0;
				i = 0;
				idleMove = false;
			}
		}

	}else{
		frozenCounter -= Time.deltaTime;
		if(GetComponent<Renderer>().material.mainTexture != frozenTexture){
			GetComponent<Renderer>().material.mainTexture = frozenTexture;
		}
		// The frozen texture stays until the timer runs out; after that the normal animation takes
		// over on the next frame.
		if(frozenCounter < 0){
			isFrozen = false;

			Instantiate(frozenParticle,transform.position,Quaternion.Euler(0,0,0));

		}
	}
}

/// <summary>
/// Called as an RPC from the owner and by BroadcastMessage offline; it restarts the attack frames
/// from zero.
/// </summary>
[RPC]
public void groundAttack(){
	groundAtk = true;
	counter = 0;
	i = 0;
}

/// <summary>
/// Plays the attack frames backwards from index 6 to 0, so attackTextures needs at least seven
/// entries.
/// </summary>
public IEnumerator endGroundAttack() {
	yield return new WaitForSeconds(0.3f);
	GetComponent<Renderer>().material.mainTexture = attackTextures[6];
	yield return new WaitForSeconds(0.05f);
	GetComponent<Renderer>().material.mainTexture = attackTextures[5];
	yield return new WaitForSeconds(0.05f);
	GetComponent<Renderer>().material.mainTexture = attackTextures[4];
	yield return new WaitForSeconds(0.05f);
	GetComponent<Renderer>().material.mainTexture = attackTextures[3];
	yield return new WaitForSeconds(0.05f);
	GetComponent<Renderer>().material.mainTexture = attackTextures[2];
	yield return new WaitForSeconds(0.05f);
	GetComponent<Renderer>().material.mainTexture = attackTextures[1];
	yield return new WaitForSeconds(0.05f);
	GetComponent<Renderer>().material.mainTexture = attackTextures[0];
	yield return new WaitForSeconds(0.05f);
	groundAtk = false;
	groundEnding = false;
	counter = 0;
	i = 0;
}

public void doIdle() {
}

public void gotFrozen(float amount){
	isFrozen = true;
	frozenCounter = amount;
}

public void inAggro(){
	isAggro = true;
}

public void outAggro(){
	isAggro = false;
}
}
