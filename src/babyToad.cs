/*
 * Runs a small hopping enemy that leaps in random arcs, shows rising and falling frames, flips to
 * face its horizontal motion and dies when it touches a player. Each frame Update takes velocity
 * and grounded state from the local CharacterController, or from objectNetUpdate for a networked
 * copy owned elsewhere. Only the server or an offline game moves it. Landing clears the frame
 * counters, plays the jump sound (by RPC to all when networked) and picks a new random leap.
 * doDeath spawns the optional death effect and removes the object, and when networked only the
 * server does this.
 */
using UnityEngine;
[System.Serializable]
public class babyToad : MonoBehaviour {

	#region Class variables

	/// <summary>
	/// Split in two halves: textures[0 .. Length/2-1] are the rising frames and the second half are
	/// the falling frames, so the array should have an even length.
	/// </summary>
	public Texture[] textures;
	public GameObject deathAnimation;
	public AudioClip jumpSound;

	private CharacterController controller;
	private Vector3 newVel;
	private Vector3 vel;
	private bool checkGrounded;
	private float origX;
	private float jumpCounter;
	private float fallCounter;
	private objectNetUpdate syncScript;


	#endregion

	#region Start function

	public virtual void  Start (){
		syncScript = (objectNetUpdate)GetComponent(typeof(objectNetUpdate));
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		origX = transform.localScale.x;
		newVel.x = Random.Range(0f,-9f);
		newVel.y = Random.Range(3f,6f);
	}

	#endregion

	#region Update function

	public virtual void  Update (){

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
		else{
			vel = controller.velocity;
			checkGrounded = controller.isGrounded;
		}

		int i = 0;
		// The first-leap values from Start (y 3 to 6) select the rising frames. A newVel.y of
		// exactly 2 shows neither set.
		if(!checkGrounded && newVel.y > 2){
			jumpCounter += Time.deltaTime*12;
			// The counter advances 12 frames per second and uses integer half-length. With 8
			// textures, frames 0 to 3 play over a third of a second, then the last one shown stays
			// until landing.
			if (jumpCounter < textures.Length/2) {
				i = Mathf.FloorToInt(jumpCounter);
				GetComponent<Renderer>().material.mainTexture = textures[i];
			}
		}
		if (!checkGrounded && newVel.y < 2) {
			fallCounter += Time.deltaTime*12;
			if (fallCounter < textures.Length/2) {
				i = Mathf.FloorToInt(fallCounter);
				GetComponent<Renderer>().material.mainTexture = textures[i+textures.Length/2];
			}
		}

		if (vel.x < 0) {
			transform.localScale = new Vector3(-origX, transform.localScale.y, transform.localScale.z);
		}
		if (vel.x > 0) {
			transform.localScale = new Vector3(origX, transform.localScale.y, transform.localScale.z);
		}

		// Bouncing off a wall reverses the horizontal speed for the rest of the leap.
		if ((controller.collisionFlags & CollisionFlags.Sides) != 0) {
			newVel.x = newVel.x*-1;
		}

		// Only the server or an offline game applies gravity and moves the toad; other network
		// copies are positioned by objectNetUpdate.
		if (Network.isServer || !Network.isServer && !Network.isClient) {
			if (!checkGrounded) {
				newVel.y -= 50*Time.deltaTime;
			}
			if (checkGrounded) {
				jumpCounter = 0;
				fallCounter = 0;
				if (!Network.isServer && !Network.isClient) {
					GetComponent<AudioSource>().PlayOneShot(jumpSound);
				}
				else{
					GetComponent<NetworkView>().RPC("playSound",RPCMode.All);
				}
				// Uses the integer overload, so the leap gets a whole-number vertical speed.
				newVel.y = Random.Range(16,24);
				// Gives 0 or 1 with equal odds, choosing a leftward or rightward leap.
				int random = Random.Range(0,2);
				if (random == 0) {
					newVel.x = Random.Range(-12,-19);
				}
				else{
					newVel.x = Random.Range(12,19);
				}
			}
			
			controller.Move(new Vector3(newVel.x*Time.deltaTime,newVel.y*Time.deltaTime,0));
		}
	}

	[RPC]
	public virtual void  playSound (){
		GetComponent<AudioSource>().PlayOneShot(jumpSound);
	}


	#endregion

	#region OnTriggerEnter

	public virtual void  OnTriggerEnter ( Collider other   ){
		if (other.tag == "Player" || other.tag == "invisible") {
			if (!Network.isServer && !Network.isClient) {
				other.BroadcastMessage("OnDamage",1,SendMessageOptions.DontRequireReceiver);
				doDeath();
			}
			else{
				// Damage is sent to every peer through the touched object's NetworkView, along
				// with whether that peer owns it.
				other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.All,other.GetComponent<NetworkView>().isMine, 1);
				if (Network.isServer) {
					doDeath();
				}
				if (Network.isClient) {
					// A client asks the server to run doDeath, because doDeath only removes
					// networked objects on the server.
					GetComponent<NetworkView>().RPC("doDeath", RPCMode.Server);
				}
			}
		}
	} 
	#endregion

	#region Parent functions

	public virtual void  spikeHit (){
		doDeath();
	}

	[RPC]
	public virtual void networkHit(int amount){

	}

	[RPC]
	public virtual void  doDeath (){
		if (!Network.isServer && !Network.isClient) {
			if (deathAnimation != null) {
			Instantiate(deathAnimation, transform.position, Quaternion.Euler(0, 0, 0));
			}
			Destroy (gameObject);
		}
		else{
			if(Network.isServer) {
				if (deathAnimation != null) {
				Network.Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0), 0);
				}
				Network.Destroy(gameObject);
			}
		}
	}
	#endregion
}
