/*
 * Boss enemy driven by a CharacterController. It chases, attacks and falls only offline or on the
 * server; other peers only mirror its facing from synced velocity. newTarget starts the chase and
 * creates the health bar and boss music, and setupAttack lunges with a timed bite collider.
 * stalactiteHit dazes the boss, which is the only state in which takeHealth lowers health, and
 * doDeath spawns rewards and tears everything down. Losing the target beyond 60 units, or finding
 * nothing below, also removes the bar and the music.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cobraBehavior : MonoBehaviour {
	public int health;
	public float speed;
	public GameObject bite;
	public GameObject blood;
	public Material hurtMaterial;
	public GameObject deathAnimation;
	public GameObject headTrigger;
	public GameObject headCollider;
	public GameObject starParticle;
	public GameObject healthBar;
	public AudioClip attackSound;
	public AudioClip hurtSound;
	public GameObject[] reward;
	CharacterController controller;
	GameObject target;
	Material origMaterial;
	bool isAggro;
	Vector3 newVel;
	Vector3 oldVel;
	/// <summary>
	/// Blend factor from oldVel.x to newVel.x in the Move call; Mathf.Lerp clamps it, so any value
	/// of 1 or more means the new speed is fully reached.
	/// </summary>
	float goTime;
	/// <summary>
	/// Unsigned x scale; Update mirrors the model by setting localScale.x to plus or minus this
	/// value.
	/// </summary>
	float origX;
	bool isWalking;
	bool isDazed;
	bool isAttacking;
	/// <summary>
	/// goingLeft and goingRight record the chase direction already applied, so speed is set only
	/// when it changes; both true means the boss is standing beside the target.
	/// </summary>
	bool goingLeft;
	bool goingRight;
	/// <summary>
	/// Cooldown flags: contact damage is dealt at most once per second, and damage is taken at most
	/// once per 0.2 s.
	/// </summary>
	bool canDamage;
	bool canHurt;
	GameObject bossBar;
	/// <summary>
	/// Seconds until the next idle hurtSound while chasing, rerolled between 5 and 12 each time it
	/// plays.
	/// </summary>
	float randIdle;
	float idleCounter;
	RaycastHit hit;
	int origHealth;
	GameObject music;
	objectNetUpdate syncScript;
	Vector3 vel;

	public cobraBehavior (){
		health = 40;
		speed = 6;
		canDamage = true;
		canHurt = true;
		randIdle = 5;
	}

	public void Start (){
		origX = transform.localScale.x;
		if(!(origX >= 0)) {
			origX *= -1;
		}
		origMaterial = GetComponent<Renderer>().material;
		controller = ((CharacterController)GetComponent(typeof(CharacterController)));
		origHealth = health;
		music = GameObject.Find("Music");
		syncScript = ((objectNetUpdate)GetComponent(typeof(objectNetUpdate)));
	}

	public void Update (){
		// Peers that don't own the boss read velocity from the sync script, where it only drives
		// facing.
		if(Network.isClient || Network.isServer) {
			if(!GetComponent<NetworkView>().isMine) {
				vel = syncScript.checkVelocity();
			}
			else {
				vel = controller.velocity;
			}
		}
		else {
			vel = controller.velocity;
		}
		float x;
		Vector3 position = transform.position;
		position.z = 0;
		transform.position = position;
		// Zero horizontal velocity leaves the facing unchanged.
		if(!(vel.x >= 0)) {
			Vector3 localScale = transform.localScale;
			localScale.x = -origX;
			transform.localScale = localScale;
		}
		if(!(vel.x <= 0)) {
			Vector3 localScale = transform.localScale;
			localScale.x = origX;
			transform.localScale = localScale;
		}
		if(!Network.isServer && !Network.isClient || Network.isServer) {
			if(!controller.isGrounded) {
				newVel.y = (newVel.y - (50 * Time.deltaTime));
			}
			else {
				// While grounded, a small constant downward speed replaces accumulated fall speed;
				// in the air, fall speed grows by 50 units per second each second.
				newVel.y = -3;
			}
			if(isDazed) {
				newVel = new Vector3(0, 0, 0);
				oldVel = new Vector3(0, 0, 0);
			}
			if(isAggro && target != null && !isDazed) {
				idleCounter += Time.deltaTime;
				if(!(idleCounter <= randIdle)) {
					idleCounter = 0;
					randIdle = UnityEngine.Random.Range(5f, 12f);
					GetComponent<AudioSource>().PlayOneShot(hurtSound);
				}
				// Unsigned horizontal distance to the target, used by the thresholds below.
				x = target.transform.position.x - transform.position.x;
				if(!(x >= 0)) {
					x *= -1;
				}
				if(isWalking) {
					if(!(target.transform.position.x >= transform.position.x)) {
						// Velocity and blend reset only when the direction flips, blending from
						// the current velocity over 0.5 s.
						if(!goingLeft) {
							goingLeft = true;
							goingRight = false;
							newVel.x = -speed;
							oldVel = vel;
							goTime = 0;
						}
					}
					else {
						if(!goingRight) {
							goingRight = true;
							goingLeft = false;
							newVel.x = speed;
							oldVel = vel;
							goTime = 0;
						}
					}
					// Within 7.5 units an attack starts; isAttacking is set before the coroutine
					// so later frames don't start it again.
					if(!(x >= 7.5f) && !isAttacking) {
						isAttacking = true;
						if(attackSound != null) {
							GetComponent<AudioSource>().PlayOneShot(attackSound);
						}
						StartCoroutine(setupAttack());
					}
					// Closer than 4.5 units and not attacking, the boss stops. Setting both
					// direction flags keeps the chase branch from restarting motion, and goTime
					// 0.5 starts the blend halfway, so stopping takes 0.25 s.
					if(!isAttacking && !(x >= 4.5f)) {
						goingLeft = true;
						goingRight = true;
						newVel.x = 0;
						oldVel = vel;
						goTime = 0.5f;
					}
					// Once the target is beyond 4.5 units again, the flags clear and the chase
					// resumes on the next frame.
					if(!(x <= 4.5f) && goingLeft && goingRight) {
						goingLeft = false;
						goingRight = false;
					}
					// Beyond 60 units the boss gives up: it restores origHealth, drops the target,
					// and removes the health bar and boss music.
					if(!(x <= 60)) {
						goingLeft = false;
						goingRight = false;
						isAggro = false;
						target = null;
						isAttacking = false;
						isDazed = false;
						health = origHealth;
						if(bossBar != null) {
							if(Network.isServer) {
								bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
							}
							else {
								Destroy(bossBar);
							}
						}
						if(Network.isServer || Network.isClient) {
							music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
						}
						else {
							music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
			else {
				if(bite != null) {
					bite.GetComponent<Collider>().enabled = false;
				}
			}
			// goTime grows by 2 per second. For example, blending from 0 toward speed 6, after
			// 0.25 s goTime is 0.5 and the boss moves at 3 units per second.
			goTime += (Time.deltaTime * 2);
			controller.Move(new Vector3((Mathf.Lerp(oldVel.x, newVel.x, goTime) * Time.deltaTime), (newVel.y * Time.deltaTime), 0));
		}
		// If the downward ray hits nothing, the bar and music are torn down and the boss is
		// destroyed.
		if(Physics.Raycast(transform.position, -transform.up, out hit)) {
		}
		else {
			if(bossBar != null) {
				if(Network.isServer) {
					bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
				}
				else {
					Destroy(bossBar);
				}
			}
			if(Network.isServer || Network.isClient) {
				music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
			}
			else {
				music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
			}
			Destroy(gameObject);
		}
	}

	[RPC]
	public void networkTarget (){
	}

	/// <summary>
	/// Deals 1 contact damage to a Player- or invisible-tagged collider at most once per second,
	/// but not while dazed, and spawns blood midway between the two.
	/// </summary>
	public void OnTriggerStay( Collider other  ){
		if(!isDazed) {
			if(other.tag == "Player" || other.tag == "invisible") {
				if(canDamage) {
					canDamage = false;
					if(Network.isServer || Network.isClient) {
						other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.All, other.GetComponent<NetworkView>().isMine, 1);
						print("should be doing so");
					}
					else {
						other.BroadcastMessage("OnDamage", 1, SendMessageOptions.DontRequireReceiver);
					}
					Vector3 hitPoint;
					hitPoint = new Vector3();
					hitPoint = ((transform.position + other.transform.position) / 2);
					if(Network.isServer || Network.isClient) {
						Network.Instantiate(blood, hitPoint, Quaternion.Euler(0, 0, 0), 0);
					}
					else {
						Instantiate(blood, hitPoint, Quaternion.Euler(0, 0, 0));
					}
					StartCoroutine(resetDamage());
				}
			}
		}
	}

	public IEnumerator resetDamage (){
		yield return new WaitForSeconds(1);
		canDamage = true;
	}

	[RPC]
	public void takeHealth( int amount  ){
		// Damage counts only while dazed and at most once per 0.2 s.
		if(isDazed && canHurt) {
			canHurt = false;
			health -= amount;
			if(Network.isServer || Network.isClient) {
				// Only the peer that created the bar in newTarget holds it and relays the update.
				if(bossBar != null) {
					bossBar.GetComponent<NetworkView>().RPC("updateHealth", RPCMode.All, health);
				}
			}
			else {
				bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
			}
			if(health <= 0) {
				PlayerPrefs.SetInt("cobraDefeated", 1);
				GameObject achievementManager = GameObject.Find("achievementManager");
				if(achievementManager != null) {
					achievementManager.SendMessage("checkBossAchieve", SendMessageOptions.DontRequireReceiver);
				}
				// Death runs only offline or on the server, because it spawns networked objects
				// and sends teardown RPCs.
				if(!Network.isServer && !Network.isClient) {
					doDeath();
				}
				else {
					if(Network.isServer) {
						doDeath();
					}
				}
			}
			StartCoroutine(materialChange());
			StartCoroutine(resetHurt());
		}
	}

	/// <summary>
	/// Spawns the death animation and every reward prefab at the boss position. It then removes the
	/// health bar, stops the boss music and destroys the boss, over the network through doDestroy
	/// on all peers.
	/// </summary>
	public void doDeath (){
		if(!Network.isServer && !Network.isClient) {
			Instantiate(deathAnimation, transform.position, Quaternion.Euler(0, 0, 0));
		}
		else {
			if(Network.isServer) {
				Network.Instantiate(deathAnimation, transform.position, Quaternion.Euler(0, 0, 0), 0);
			}
		}
		if(reward.Length > 0) {
			for(int index = 0; index < reward.Length; index ++ ) {
				Vector3 spawnLend = new Vector3(UnityEngine.Random.Range(-14f, 14f), UnityEngine.Random.Range(10f, 22f), 0);
				GameObject coin = null;
				if(!Network.isServer && !Network.isClient) {
					coin = ((GameObject)Instantiate(reward[index], transform.position, Quaternion.Euler(0, 0, 0)));
				}
				else {
					if(Network.isServer) {
						coin = ((GameObject)Network.Instantiate(reward[index], transform.position, Quaternion.Euler(0, 0, 0), 0));
					}
				}
			}
		}
		if(!Network.isServer && !Network.isClient) {
			bossBar.BroadcastMessage("deleteBar", SendMessageOptions.DontRequireReceiver);
			music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
		else {
			print("bar should have been deleted");
			bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
			music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
			GetComponent<NetworkView>().RPC("doDestroy", RPCMode.All);
		}
	}

	[RPC]
	public void doDestroy (){
		Destroy(gameObject);
	}

	public IEnumerator resetHurt (){
		yield return new WaitForSeconds(0.2f);
		canHurt = true;
	}

	/// <summary>
	/// Flashes hurtMaterial for 0.1 s, copying the current texture across each swap so the
	/// animator's frame stays visible.
	/// </summary>
	public IEnumerator materialChange (){
		Texture lastTxtr1;
		lastTxtr1 = GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = hurtMaterial;
		GetComponent<Renderer>().material.mainTexture = lastTxtr1;
		yield return new WaitForSeconds(0.1f);
		Texture lastTxtr2;
		lastTxtr2 = GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = origMaterial;
		GetComponent<Renderer>().material.mainTexture = lastTxtr2;
	}

	/// <summary>
	/// Ignores new targets while one is held. The health bar is created once, offline or by the
	/// server, and receives the current health as its total.
	/// </summary>
	public void newTarget( GameObject other  ){
		if(target == null) {
			if(other.tag == "Player" || other.tag == "invisible") {
				if(bossBar == null) {
					GameObject healthBarClone = null;
					if(!Network.isServer && !Network.isClient) {
						healthBarClone = ((GameObject)Instantiate(healthBar, new Vector3(0.5f, 0.95f, 0), Quaternion.Euler(0, 0, 0)));
						bossBar = healthBarClone;
						bossBar.BroadcastMessage("getBossHealth", health, SendMessageOptions.DontRequireReceiver);
						music.SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
					}
					else {
						if(Network.isServer) {
							healthBarClone = ((GameObject)Network.Instantiate(healthBar, new Vector3(0.5f, 0.95f, 0), Quaternion.Euler(0, 0, 0), 0));
							bossBar = healthBarClone;
							bossBar.GetComponent<NetworkView>().RPC("getBossHealth", RPCMode.All, health);
							music.GetComponent<NetworkView>().RPC("startBossSong", RPCMode.All);
						}
					}
				}
				target = other;
				isAggro = true;
				isWalking = true;
			}
		}
	}

	/// <summary>
	/// Dazes the boss for 4 s in total. The animator gets gotDazed, and after 0.15 s the camera
	/// shakes, the star particle shows, the head collider turns on and the head trigger moves. At
	/// the end these are restored and the direction flags are cleared so the chase picks its
	/// direction again.
	/// </summary>
	public IEnumerator stalactiteHit (){
		isDazed = true;
		if(hurtSound != null) {
			GetComponent<AudioSource>().PlayOneShot(hurtSound);
		}
		if(Network.isServer || Network.isClient) {
			GetComponent<NetworkView>().RPC("gotDazed", RPCMode.All);
		}
		else {
			BroadcastMessage("gotDazed", SendMessageOptions.DontRequireReceiver);
		}
		yield return new WaitForSeconds(0.15f);
		GameObject cam = GameObject.Find("001 - Camera");
		cam.BroadcastMessage("startShaking", 0.5f, SendMessageOptions.DontRequireReceiver);
		starParticle.SetActive(true);
		headCollider.GetComponent<Collider>().enabled = true;
		headTrigger.transform.localPosition = new Vector3(0.405f, -0.35f, 0);
		yield return new WaitForSeconds(3.85f);
		headCollider.GetComponent<Collider>().enabled = false;
		headTrigger.transform.localPosition = new Vector3(0.055f, 0.24f, 0);
		starParticle.SetActive(false);
		isDazed = false;
		goingLeft = false;
		goingRight = false;
	}

	[RPC]
	public void networkHit( int amount  ){
	}

	/// <summary>
	/// Lunge: speed starts at 12 units per second toward the target and eases back to the current
	/// velocity over 0.5 s, with the bite collider live for 0.25 s. The boss then brakes to a stop
	/// and, after 1.25 s more, resumes walking, so an attack lasts 1.5 s in all.
	/// </summary>
	public IEnumerator setupAttack (){
		if(target != null) {
			isWalking = false;
			Vector3 newPos = target.transform.position;
			if(!(newPos.x >= transform.position.x)) {
				goingLeft = true;
				goingRight = false;
			}
			else {
				goingRight = true;
				goingLeft = false;
			}
			if(goingLeft) {
				oldVel = new Vector3(-12, newVel.y, 0);
				newVel = vel;
				goTime = 0;
			}
			if(goingRight) {
				oldVel = new Vector3(12, newVel.y, 0);
				newVel = vel;
				goTime = 0;
			}
			if(Network.isServer || Network.isClient) {
				GetComponent<NetworkView>().RPC("doAttack", RPCMode.All);
			}
			else {
				BroadcastMessage("doAttack", SendMessageOptions.DontRequireReceiver);
			}
			isAttacking = true;
			isWalking = false;
			bite.GetComponent<Collider>().enabled = true;
			yield return new WaitForSeconds(0.25f);
			bite.GetComponent<Collider>().enabled = false;
			oldVel = vel;
			newVel = new Vector3(0, newVel.y, 0);
			goTime = 0;
			yield return new WaitForSeconds(1.25f);
			isWalking = true;
			isAttacking = false;
			goingLeft = false;
			goingRight = false;
		}
	}

	public void Main (){}
}
