/*
 * Drives a boss enemy on a CharacterController in a 2D plane. Each frame it reads velocity and
 * ground state, pins Z to 0 and flips the sprite by horizontal direction. Offline or on the server
 * it also applies gravity, chases the target that newTarget set, and every few seconds launches a
 * dash or stomp coroutine. Horizontal motion blends from oldVel.x to newVel.x by goTime, which the
 * coroutines and contact handling reset to shape movement. Hits go through gotHit or thornsHit,
 * and at zero health doDeath spawns rewards, removes the health bar and music, and destroys the
 * object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class wolverineBehavior : MonoBehaviour {
	/// <summary>
	/// Start copies this into origHealth, so losing the target restores the boss to full health.
	/// </summary>
	public int health = 40;
	/// <summary>
	/// Walking speed in units per second; a dash launches at 2.25 times this and a stomp at 2
	/// times.
	/// </summary>
	public float speed = 6;
	/// <summary>
	/// Its collider is enabled only for the first 0.25 seconds of a dash, and Update disables it
	/// whenever the boss is not chasing.
	/// </summary>
	public GameObject bite;
	public GameObject blood;
	public Material hurtMaterial;
	public GameObject deathAnimation;
	public GameObject healthBar;
	public AudioClip attackSound;
	public AudioClip hurtSound;
	/// <summary>
	/// Each entry is spawned once at death and thrown with a random velocity.
	/// </summary>
	public GameObject[] reward;
	
	private CharacterController controller;
	private GameObject target;
	private Material origMaterial;
	private bool isAggro = false;
	/// <summary>
	/// Update feeds newVel.y straight into vertical motion, while newVel.x is only the end point of
	/// the horizontal blend.
	/// </summary>
	private Vector3 newVel;
	/// <summary>
	/// Start point of the horizontal blend, usually the velocity at the moment a new blend begins.
	/// </summary>
	private Vector3 oldVel;
	/// <summary>
	/// Blend factor for Mathf.Lerp, which clamps it to 0..1; at transSpeed 0.75 a full blend takes
	/// about 1.33 seconds.
	/// </summary>
	private float goTime;
	private float origX;
	private bool isWalking = false;
	private bool isAttacking = false;
	/// <summary>
	/// These direction latches make walking restart a blend only when the chase direction flips.
	/// </summary>
	private bool goingLeft = false;
	private bool goingRight = false;
	/// <summary>
	/// Contact-damage cooldown, restored by resetDamage one second after each hit on a player.
	/// </summary>
	private bool canDamage = true;
	/// <summary>
	/// Invulnerability window, restored by resetHurt 0.2 seconds after each accepted hit.
	/// </summary>
	private bool canHurt = true;
	private GameObject bossBar;
	private float transSpeed = 0.75f;
	private bool isStomping = false;
	/// <summary>
	/// Set after 3 seconds of chasing and cleared by the next attack, so attacks come at most about
	/// every 3 seconds.
	/// </summary>
	private bool canAttack = false;
	private float attackCounter = 0;
	/// <summary>
	/// Cleared during knockback, which suspends all chase and attack logic.
	/// </summary>
	private bool canControl = true;
	private int origHealth;
	private RaycastHit hit;
	private GameObject music;
	private objectNetUpdate syncScript;
	private Vector3 vel;
	private bool checkGrounded;
	
	public void Start () {
		origHealth = health;
		// Stored as a positive magnitude so flipping can set the sign from the facing direction.
		origX = this.transform.localScale.x;
		if(origX < 0){
			origX *= -1;
		}
		origMaterial = this.GetComponent<Renderer>().material;
		controller = (CharacterController)this.GetComponent(typeof(CharacterController));
		music = GameObject.Find("Music");
		syncScript = (objectNetUpdate) this.GetComponent(typeof(objectNetUpdate));
	}
	
	public void Update () {
		// Copies this peer does not own get no local movement, so velocity and ground state come
		// from the objectNetUpdate component instead.
		if(Network.isClient || Network.isServer){
			if(!this.GetComponent<NetworkView>().isMine){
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
		
		float dist = 0;
		
		//fixed Z axis
		Vector3 temp;
		float newZ = 0;
		temp = this.transform.position;
		temp.z = newZ;
		this.transform.position = temp;
		
		//flip sprite
		if(vel.x < 0){
			float newX = -origX;
			temp = this.transform.localScale;
			temp.x = newX;
			this.transform.localScale = temp;
		}
		// With zero horizontal velocity neither branch runs and the current facing is kept.
		if(vel.x > 0){
			float newX = origX;
			temp = this.transform.localScale;
			temp.x = newX;
			this.transform.localScale = temp;
		}
		
		// Movement and AI run only offline or on the server; a pure client only mirrors the object
		// through network sync.
		if(!Network.isServer && !Network.isClient || Network.isServer){
			// Gravity is 50 units per second squared while airborne; on the ground a steady -3
			// keeps the controller pressed down so isGrounded stays true.
			if(!controller.isGrounded){
				newVel.y = newVel.y - (50) * Time.deltaTime;
			}
			else{
				newVel.y = -3;
			}
			
			if(isAggro && target != null && canControl){
				// The timer keeps running during attacks, so the next attack can be armed as soon
				// as the current one ends.
				attackCounter += Time.deltaTime;
				if(attackCounter > 3){
					canAttack = true;
					attackCounter = 0;
				}
				
				// Absolute horizontal gap to the target, used for the attack range (12), the
				// give-up range (60) and the stomp drop (0.5).
				dist = target.transform.position.x - this.transform.position.x;
				if(dist < 0){
					dist *= -1;
				}
				if(isWalking){
					if(target.transform.position.x < this.transform.position.x){
						if(!goingLeft){
							goingLeft = true;
							goingRight = false;
							newVel.x = -speed;
							oldVel = vel;
							goTime = 0;
						}
					}
					else{
						if(!goingRight){
							goingRight = true;
							goingLeft = false;
							newVel.x = speed;
							oldVel = vel;
							goTime = 0;
						}
					}
					
					// Random.Range with ints excludes the upper bound, so rand is 0 or 1 and dash
					// and stomp are equally likely.
					if(dist < 12 && !isAttacking && canAttack){
						canAttack = false;
						isAttacking = true;
						int rand = Random.Range(0, 2);
						if(attackSound != null){
							GetComponent<AudioSource>().PlayOneShot(attackSound);
						}
						if(rand == 0){
							StartCoroutine(setupDash());
						}
						if(rand == 1){
							StartCoroutine(setupStomp());
						}
					}
					// Past 60 units the boss gives up: all state clears, health resets, and the
					// bar and music are removed, by RPC on the server or directly offline.
					if(dist > 60){
						goingLeft = false;
						goingRight = false;
						isAggro = false;
						target = null;
						isAttacking = false;
						isStomping = false;
						health = origHealth;
						if(bossBar != null){
							if(Network.isServer){
								bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
								music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
							}
							else if(!Network.isClient){
								music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
								Destroy(bossBar);
							}
						}
					}
				}
			}
			else{
				// Outside chase mode the bite collider is always off.
				if(bite != null){
					bite.GetComponent<Collider>().enabled = false;
				}
			}
			
			goTime += Time.deltaTime*transSpeed;
			
			// Example: oldVel.x -6, newVel.x 6, goTime 0.5 gives x velocity 0, which is then
			// scaled by deltaTime.
			controller.Move(new Vector3(Mathf.Lerp(oldVel.x, newVel.x, goTime)*Time.deltaTime, newVel.y*Time.deltaTime ,0));
			
			if(isStomping){
				// Triggers the downward slam once the boss is above the target and within half a
				// unit horizontally.
				if(dist < 0.5f && target.transform.position.y < this.transform.position.y){
					StartCoroutine(stomp());
				}
				// Landing ends the stomp and shakes the gameplay camera for 0.5.
				if(controller.isGrounded){
					isStomping = false;
					GameObject theCam = GameObject.Find("001 - Camera/Gameplay Camera");
					if(Network.isServer){
						theCam.GetComponent<NetworkView>().RPC("startShaking", RPCMode.All, 0.5f);
					}
					else if(!Network.isClient){
						theCam.BroadcastMessage("startShaking", 0.5f, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
		
		//remove if there is no ground below
		if(Physics.Raycast(this.transform.position, -transform.up, out hit)){ 
		}
		else{
			// The downward raycast hit nothing, so the boss has left the level; this branch also
			// runs on clients, using the local path.
			if(bossBar != null){
				if(Network.isServer){
					bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
					music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
				}
				else {
					music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
					Destroy(bossBar);
				}
			}
			Destroy(this.gameObject);
		}
	}
	
	[RPC]
	public void networkTarget(){
	}
	
	public void OnTriggerStay (Collider other) {
		// Players and objects tagged invisible take contact damage, at most once per second.
		if((other.tag == "Player" || other.tag == "invisible") && canDamage){
			canDamage = false;
			// Plain contact deals 1 damage and a stomp deals 3.
			if(!isStomping){
				if(Network.isServer){
					other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.All, other.GetComponent<NetworkView>().isMine, 1);
				}
				else if(!Network.isClient){
					other.BroadcastMessage("OnDamage", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else{
				if(Network.isServer){
					other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.All, other.GetComponent<NetworkView>().isMine, 3);
				}
				else if(!Network.isClient){
					other.BroadcastMessage("OnDamage", 3, SendMessageOptions.DontRequireReceiver);
				}
			}
			// During a dash the player is pushed away from the boss, and the boss brakes. Example:
			// vel.x 13.5 gives oldVel.x 6.75, and with goTime 0.5 toward 0 it moves at 3.375.
			if(isAttacking){
				if(other.transform.position.x < this.transform.position.x){
					if(Network.isServer){
						other.GetComponent<NetworkView>().RPC("networkKnockLeft", RPCMode.All, other.GetComponent<NetworkView>().isMine);
					}
					else if(!Network.isClient){
						other.SendMessage("knockbackLeft", SendMessageOptions.DontRequireReceiver);
					}
				}
				else{
					if(Network.isServer){
						other.GetComponent<NetworkView>().RPC("networkKnockRight", RPCMode.All, other.GetComponent<NetworkView>().isMine);
					}
					else if(!Network.isClient){
						other.SendMessage("knockbackRight", SendMessageOptions.DontRequireReceiver);
					}
				}
				oldVel = new Vector3(vel.x/2, vel.y, 0);
				newVel = new Vector3(0, newVel.y, 0);
				goTime = 0.5f;
			}
			Vector3 spot;
			// Blood appears midway between the boss and the player.
			spot = (this.transform.position + other.transform.position)/2;
			Instantiate(blood, spot, Quaternion.Euler(0,0,0));
			StartCoroutine(resetDamage());
		}
	}
	
	public IEnumerator resetDamage(){
		yield return new WaitForSeconds (1);
		canDamage = true;
	}
	
	[RPC]
	public void networkHit(int amount){
		// Forwards to gotHit, so the same per-hit rule applies to networked hits.
		gotHit(amount);
	}
	
	[RPC]
	public void networkDamage(bool mine, int amount){}
	
	/// <summary>
	/// Each accepted hit removes exactly 1 health, whatever amount is passed, and hits during the
	/// 0.2 second window are ignored.
	/// </summary>
	public void gotHit(int amount){
		if(canHurt){
			if(hurtSound != null){
				GetComponent<AudioSource>().PlayOneShot(hurtSound);
			}
			canHurt = false;
			health -= 1;
			if(Network.isServer && bossBar != null){
				bossBar.GetComponent<NetworkView>().RPC("updateHealth", RPCMode.All, health);
			}
			else if(bossBar != null){
				bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
			}
			// At death the defeat is saved in PlayerPrefs and the achievement manager is told.
			// doDeath then runs locally offline, or on every peer by RPC from the server; a client
			// does nothing here.
			if(health <= 0){
				PlayerPrefs.SetInt("wolverineDefeated", 1);
				GameObject thisManager = GameObject.Find("achievementManager");
				if(thisManager != null){
					thisManager.SendMessage("checkBossAchieve", SendMessageOptions.DontRequireReceiver);
				}
				if(!Network.isServer && !Network.isClient){
					doDeath();
				}
				else if(Network.isServer){
					this.GetComponent<NetworkView>().RPC("doDeath", RPCMode.All);
				}
			}
			// The flash and the cooldown start even on the killing hit.
			StartCoroutine(materialChange());
			StartCoroutine(resetHurt());
		}
	}
	
	[RPC]
	public void thornsHit(int amount){
		// Unlike gotHit, this subtracts the full amount and plays no sound.
		if(canHurt){
			canHurt = false;
			health -= amount;
			if(Network.isServer && bossBar != null){
				bossBar.GetComponent<NetworkView>().RPC("updateHealth", RPCMode.All, health);
			}
			else if(bossBar != null){
				bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
			}
			if(health <= 0){
				PlayerPrefs.SetInt("wolverineDefeated", 1);
				GameObject thisManager = GameObject.Find("achievementManager");
				if(thisManager != null){
					thisManager.SendMessage("checkBossAchieve", SendMessageOptions.DontRequireReceiver);
				}
				if(!Network.isServer && !Network.isClient){
					doDeath();
				}
				else if(Network.isServer){
					this.GetComponent<NetworkView>().RPC("doDeath", RPCMode.All);
				}
			}
			StartCoroutine(materialChange());
			StartCoroutine(resetHurt());
		}
	}
	
	[RPC]
	public void doDeath () {
		Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0));
		//spawn reward
		if (reward.Length > 0) {
		    for (int index = 0; index < reward.Length; index++) {
		    	Vector3 newSpeed;
		    	// Launch velocity: x in -14..14 and y in 10..22.
		    	newSpeed = new Vector3(Random.Range(-14f, 14f), Random.Range(10f, 22f), 0);
		    	GameObject newCoin = null;
		    	// On a pure client newCoin stays null, so nothing is spawned or thrown there.
		    	if(!Network.isServer && !Network.isClient){			
		    		newCoin = (GameObject) Instantiate(reward[index], transform.position, Quaternion.Euler(0,0,0));
		    	}
		    	else if(Network.isServer){
		    		newCoin = (GameObject) Network.Instantiate(reward[index], transform.position, Quaternion.Euler(0,0,0), 0);
		    	}
		    	// The check and the velocity are both on the coin's Rigidbody.
		    	if(newCoin != null && newCoin.GetComponent<Rigidbody>() != null){
		    		newCoin.transform.GetComponent<Rigidbody>().velocity = newSpeed;
		    	}
		    }
		}
		if(!Network.isServer && !Network.isClient){
			bossBar.BroadcastMessage("deleteBar", SendMessageOptions.DontRequireReceiver);
			music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
		}
		else if(Network.isServer){
			bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
			music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
		}
		Destroy(this.gameObject);
	}
	
	public IEnumerator resetHurt(){
		yield return new WaitForSeconds (0.2f);
		canHurt = true;
	}
	
	public IEnumerator materialChange () {
		// The current texture is copied onto the swapped material, so for 0.1 seconds only the
		// material changes, not the texture.
		Texture lastTxtr1 = this.GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = hurtMaterial;
		this.GetComponent<Renderer>().material.mainTexture = lastTxtr1;
		yield return new WaitForSeconds(0.1f);
		Texture lastTxtr2 = this.GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = origMaterial;
		this.GetComponent<Renderer>().material.mainTexture = lastTxtr2;
	}
	
	public void newTarget(GameObject other){
		// Calls with the current target are ignored, and only Player or invisible tagged objects
		// are accepted.
		if(other != target){
			if(other.tag == "Player" || other.tag == "invisible"){
				// The health bar and boss music start only once per encounter, with the bar placed
				// at (0.5, 0.95, 0).
				if(bossBar == null){
					GameObject newHealth = null;
					if(!Network.isServer && !Network.isClient){			
					    	newHealth = (GameObject) Instantiate(healthBar, new Vector3(0.5f, 0.95f, 0), Quaternion.Euler(0, 0, 0));
					    	bossBar = newHealth;
					    	bossBar.BroadcastMessage("getBossHealth", health, SendMessageOptions.DontRequireReceiver);
					    	music.SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
				    	}
				    	else if(Network.isServer){
				    		newHealth = (GameObject) Network.Instantiate(healthBar, new Vector3(0.5f, 0.95f, 0), Quaternion.Euler(0, 0, 0), 0);
				    		bossBar = newHealth;
				    		bossBar.GetComponent<NetworkView>().RPC("getBossHealth", RPCMode.All, health);
				    		music.GetComponent<NetworkView>().RPC("startBossSong", RPCMode.All);
				    	}
				}
				target = other;
				isAggro = true;
				isWalking = true;
			}
		}
	}
	
	/// <summary>
	/// Dash timeline: hop at y 6 with x starting at 2.25 times speed (13.5 at speed 6) and easing
	/// to 0. The bite is live for 0.25 seconds, braking starts at 1 second, and walking resumes at
	/// 1.75 seconds. The direction latches are cleared at the end so walking restarts its blend.
	/// </summary>
	public IEnumerator setupDash(){
		if(target != null){
			isWalking = false;
			if(target.transform.position.x < this.transform.position.x){
				goingLeft = true;
				goingRight = false;
			}
			else{
				goingRight = true;
				goingLeft = false;
			}
			if(goingLeft){
				newVel.y = 6;
				oldVel = new Vector3(-(speed*2.25f), newVel.y, 0);
				newVel = new Vector3(0, newVel.y, 0);
				goTime = 0;
			}
			if(goingRight){
				newVel.y = 6;
				oldVel = new Vector3(speed*2.25f, newVel.y, 0);
				newVel = new Vector3(0, newVel.y, 0);
				goTime = 0;
			}
			if(Network.isServer){
				this.GetComponent<NetworkView>().RPC("doDash", RPCMode.All);
			}
			else if(!Network.isClient){
				BroadcastMessage("doDash", SendMessageOptions.DontRequireReceiver);
			}
			isAttacking = true;
			isWalking = false;
			if(bite != null){
				bite.GetComponent<Collider>().enabled = true;
			}
			transSpeed = 0.75f;
			yield return new WaitForSeconds(0.25f);
			if(bite != null){
				bite.GetComponent<Collider>().enabled = false;
			}
			yield return new WaitForSeconds(0.75f);
			oldVel = vel;
			newVel = new Vector3(0, newVel.y, 0);
			goTime = 0;
			yield return new WaitForSeconds(0.75f);
			isWalking = true;
			isAttacking = false;
			goingLeft = false;
			goingRight = false;
		}
	}
	
	/// <summary>
	/// The stomp leaves isAttacking false, so landing on a player deals 3 damage without knockback.
	/// </summary>
	public IEnumerator setupStomp(){
		isAttacking =false;
		if(target != null){
			isWalking = false;
			if(target.transform.position.x < this.transform.position.x){
				goingLeft = true;
				goingRight = false;
			}
			else{
				goingRight = true;
				goingLeft = false;
			}
			if(goingLeft){
				newVel.y = 30;
				oldVel = new Vector3(-(speed*2), newVel.y, 0);
				newVel = new Vector3(0, newVel.y, 0);
				goTime = 0;
			}
			if(goingRight){
				newVel.y = 30;
				oldVel = new Vector3(speed*2, newVel.y, 0);
				newVel = new Vector3(0, newVel.y, 0);
				goTime = 0;
			}
			if(Network.isServer){
				this.GetComponent<NetworkView>().RPC("doStomp", RPCMode.All);
			}
			else if(!Network.isClient){
				BroadcastMessage("doStomp", SendMessageOptions.DontRequireReceiver);
			}
			isStomping = true;
			isWalking = false;
			// With transSpeed 0, goTime stays at 0 and x holds the full launch speed for one
			// second of the jump.
			transSpeed = 0;
			yield return new WaitForSeconds(1);
			transSpeed = 0.75f;
			oldVel = vel;
			newVel = new Vector3(0, newVel.y, 0);
			goTime = 0;
			yield return new WaitForSeconds(0.75f);
			isWalking = true;
			isStomping = false;
			goingLeft = false;
			goingRight = false;
		}
	}
	
	/// <summary>
	/// The boss hovers with zero target velocity for 0.1 seconds, though Update keeps adding
	/// gravity. Then it slams down from -30 with goTime 1 and no horizontal motion.
	/// </summary>
	public IEnumerator stomp(){
		oldVel = new Vector3(0, 0, 0);
		newVel = new Vector3(0, 0, 0);
		yield return new WaitForSeconds(0.1f);
		newVel = new Vector3(0, -30, 0);
		goTime = 1;
	}
	
	/// <summary>
	/// Knockback suspends control, cancels attacks and throws the boss left at 10 units per second,
	/// easing to 0. It regains control after 0.75 seconds, with later blends running at transSpeed
	/// 4.
	/// </summary>
	public IEnumerator knockbackLeft(){
		canControl = false;
		isStomping = false;
		isAttacking = false;
		newVel.y = 6;
		oldVel = new Vector3(-10, newVel.y, 0);
		newVel = new Vector3(0, newVel.y, 0);
		goTime = 0;
		yield return new WaitForSeconds(0.75f);
		transSpeed = 4;
		canControl = true;
	}
	/// <summary>
	/// Same knockback as knockbackLeft, pushing right, and transSpeed is left unchanged.
	/// </summary>
	public IEnumerator knockbackRight(){
		canControl = false;
		isStomping = false;
		isAttacking = false;
		newVel.y = 6;
		oldVel = new Vector3(10, newVel.y, 0);
		newVel = new Vector3(0, newVel.y, 0);
		goTime = 0;
		yield return new WaitForSeconds(0.75f);
		canControl = true;
	}
}
