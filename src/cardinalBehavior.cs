/*
 * Moves a bird that follows the object named Player. It flies when farther than 8 units, keeps 4
 * to 6 units above its target, lands within 5 units horizontally and perches on nearby ground.
 * newTarget makes it dive at another object. Each hit on a player spends one of attackAmount, and
 * at zero the bird flies up and is destroyed 10 seconds later. Every state change stores the
 * current velocity in oldVel, sets newVel and resets goTime, and the last lines of Update blend
 * between them.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class cardinalBehavior : MonoBehaviour {

	#region Class variables

	public float flightSpeed = 7f;
	public float transitionSpeed = 1f;
	public bool canAttack;
	public bool tameBirds;
	/// <summary>
	/// Number of hits left. When it reaches zero the bird stops following and leaves.
	/// </summary>
	public int attackAmount = 4;
	public AudioClip atkSound;

	private GameObject target;
	private GameObject playerTarget;
	private CharacterController controller;
	private bool withPlayer;
	private bool isFlying;
	private bool canSwitch;
	private bool perched = true;
	private float goTime;
	private float xScale;
	private Vector3 oldVel;
	private Vector3 newVel;
	private bool isAggro;
	private bool goingAway;
	private bool canDamage = true;
	private float tameCounter;
	private bool goingUp;

	#endregion

	#region Start function


	public virtual void  Start (){
		if (Network.isServer || Network.isClient) {
			if (!GetComponent<NetworkView>().isMine) {
				enabled = false;
			}
		}
		xScale = transform.localScale.x;
		target = GameObject.Find("Player");
		playerTarget = target;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		// Start needs an object named Player in the scene, because its collider is read here.
		Physics.IgnoreCollision(target.GetComponent<Collider>(), GetComponent<Collider>());
	}

	#endregion

	#region Update function

	public virtual void  Update (){
		if (tameBirds) {
			tameCounter += Time.deltaTime;
			// With tameBirds set, after 300 seconds the bird loses its attacks and target and
			// starts leaving.
			if (tameCounter > 300) {
				attackAmount = 0;
				withPlayer = false;
				target = null;
				goingAway = true;
			}
		}

		float distance = 0;
		float sunX;
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		// Faces the direction of horizontal motion. When it is not moving horizontally, the block
		// below turns it toward the target instead.
		if (controller.velocity.x < 0) {
			if (transform.localScale.x != -xScale) {
				sunX = -xScale;
				transform.localScale = new Vector3(sunX, transform.localScale.y, transform.localScale.z);
			}
		}
		if (controller.velocity.x > 0) {
			if (transform.localScale.x != xScale) {
				sunX = xScale;
				transform.localScale = new Vector3(sunX, transform.localScale.y, transform.localScale.z);
			}
		}
		if (target != null) {
			if (controller.velocity.x == 0) {
				if (target.transform.position.x < transform.position.x) {
					if (transform.localScale.x != -xScale) {
						sunX = -xScale;
						transform.localScale = new Vector3(sunX, transform.localScale.y, transform.localScale.z);
					}
				}
				if (target.transform.position.x > transform.position.x) {
					if (transform.localScale.x != xScale) {
						sunX = xScale;
						transform.localScale = new Vector3(sunX, transform.localScale.y, transform.localScale.z);
					}
				}
			}
		}

		if (target != null) {
			distance = Vector3.Distance(transform.position, target.transform.position);
		}
		else{
			// Without a target, the bird goes back to the player only while it has attacks left.
			if (attackAmount > 0) {
				target = playerTarget;
				withPlayer = true;
			}
		}
	
		//Keeps track of player Distance when target changes.
		if (distance < 7 && !withPlayer && attackAmount > 0) {
			withPlayer = true;
		}

			
		if (withPlayer) {
			float distToTarget;
			
			// Absolute horizontal gap to the target, used for the turn, landing and speed checks
			// below.
			distToTarget = transform.position.x - target.transform.position.x;
			if (distToTarget < 0) {
				distToTarget *= -1;
			}
			
			
			// Takeoff: heads toward the target horizontally while climbing at 8.
			if (distance > 8) {
				if (!isFlying) {
					canSwitch = true;
					isFlying = true;
					perched = false;
					oldVel = controller.velocity;
					if (target.transform.position.x > transform.position.x) {
						newVel = new Vector3(flightSpeed,8,0);
					}
					else{
						newVel = new Vector3(-flightSpeed,8,0);
					}
					
					goTime = 0f;
					
				}
			}
			
			if (isFlying) {
				//Top and bottom bounds.
				if (transform.position.y > target.transform.position.y + 4) {
					if (transform.position.y < target.transform.position.y + 6) {
						if (newVel.y != 0) {
							goingUp = false;
							oldVel = controller.velocity;
							newVel = new Vector3(controller.velocity.x,0.0f,0);
							goTime = 0.0f;
						}
					}
				}
				if (transform.position.y < target.transform.position.y + 4) {
					if (newVel.y != 4) {
						oldVel = controller.velocity;
						newVel = new Vector3(controller.velocity.x,5,0);
						goTime = 0f;
					}
				}
				if (transform.position.y > target.transform.position.y + 6) {
					if (newVel.y != -4) {
						goingUp = false;
						oldVel = controller.velocity;
						newVel = new Vector3(controller.velocity.x,-5,0);
						goTime = 0f;
					}
				}

				//Check for a wall in front of the bird.
				if (target.transform.position.x > transform.position.x + 6) {
					RaycastHit hit;
					if (Physics.Raycast (transform.position, transform.right, out hit)) {
						if (hit.distance < 2) {
							if (!goingUp) {
								if (!hit.collider.isTrigger) {
									print("should be going up");
									goingUp = true;
									oldVel = controller.velocity;
									newVel.y = 8f;
									goTime = 0;
								}
							}
						}
					}
				}
				// Same wall check for a target more than 6 units to the left.
				if (target.transform.position.x < transform.position.x - 6) {
					RaycastHit hit;
					if (Physics.Raycast (transform.position, -transform.right, out hit)) {
						if (hit.distance < 2) {
							if (!goingUp) {
								if (!hit.collider.isTrigger) {
									print("should be going up");
									goingUp = true;
									oldVel = controller.velocity;
									newVel.y = 8f;
									goTime = 0;
								}
							}
						}
					}
				}
				
				// Beyond 12 units horizontally the bird turns toward the target once. canSwitch is
				// re-armed when it comes within 6 units.
				if (distToTarget > 12) {
					if (canSwitch) {
						canSwitch = false;
						oldVel = controller.velocity;
						if (target.transform.position.x > transform.position.x) {
							newVel = new Vector3(flightSpeed,controller.velocity.y,0);
						}
						else{
							newVel = new Vector3(-flightSpeed,controller.velocity.y,0);
						}
						goTime = 0f;
					}
				}
				if (distance < 6) {
					if (!canSwitch) {
						canSwitch = true;
					}
				}
				// Within 5 units horizontally it stops flying, descends at 5 and halves its
				// horizontal speed.
				if (distToTarget < 5) {
					isFlying = false;
					oldVel = controller.velocity;
					newVel.y = -5;
					newVel.x = controller.velocity.x/2;
					goTime = 0f;
				}
				//Stops bird from moving too fast, otherwise acceleration is annoying.
				if (distToTarget > 7) {
					// With the default flightSpeed of 7, the threshold is about 4.67. newVel is
					// reset without resetting goTime.
					if (controller.velocity.x < flightSpeed/3*2) {
						if (target.transform.position.x > transform.position.x) {
							newVel = new Vector3(flightSpeed,controller.velocity.y,0);
						}
						else{
							newVel = new Vector3(-flightSpeed,controller.velocity.y,0);
						}
					}
				}
			}
			else{
				RaycastHit hit;
				// When vertical motion has stopped, ground within 1 unit below makes the bird
				// perch at once (goTime 1). Ground farther than 1 unit away makes it take off
				// again.
				if (Physics.Raycast(transform.position, -transform.up, out hit)) {
					if (controller.velocity.y == 0) {
						if (!perched) {
							if (hit.distance < 1) {
								perched = true;
								oldVel = controller.velocity;
								newVel = Vector3.zero;
								goTime = 1;
							}
						}
						if (hit.distance > 1) {
							perched = false;
							isFlying = true;
						}
					}
				}
				
			}
		}

		// Diving straight at the target at 3.5 times flightSpeed (24.5 with the default 7). If the
		// target is the player, the dive ends and the bird follows, or leaves if it has no attacks
		// left.
		if (isAggro) {
			if (target.tag == "Player" || target.tag == "invisible") {
				if (attackAmount > 0) {
					isAggro = false;
					withPlayer = true;
				}
				else{
					withPlayer = false;
					goingAway = true;
					canAttack = false;
				}
			}
			Vector3 direction = (target.transform.position - transform.position).normalized;
			newVel = direction*(flightSpeed*3.5f);
		}
		// Runs once per request, because the flag is cleared here. The bird rises at flightSpeed
		// and timedDeath destroys it 10 seconds later.
		if (goingAway) {
			print ("going away should happen");
			oldVel = controller.velocity;
			newVel = new Vector3(0,flightSpeed,0);
			goTime = 0f;
			goingAway = false;
			StartCoroutine(timedDeath());
		}
		if (goingUp) {
			newVel.y = 8f;
		}
		// goTime rises by transitionSpeed per second, and Lerp clamps at 1. With transitionSpeed
		// 1, each blend finishes in one second.
		goTime += Time.deltaTime * transitionSpeed;
		controller.Move(Vector3.Lerp(oldVel*Time.deltaTime, newVel*Time.deltaTime,goTime));
	}



	/// <summary>
	/// Only works while the bird can attack and is not already diving. Clearing withPlayer stops
	/// the follow logic during the dive.
	/// </summary>
	public virtual void  newTarget ( GameObject other   ){
		if (canAttack) {
			if (!isAggro) {
				target = other;
				withPlayer = false;
				isAggro = true;
				if (atkSound != null) {
					GetComponent<AudioSource>().PlayOneShot(atkSound);
				}
			}
		}
	}

	#endregion

	#region OnTriggerEnter

	/// <summary>
	/// A hit needs canAttack and canDamage and a Player, or an invisible-tagged object on layer 13.
	/// It deals 1 damage, stops the dive and spends an attack. With attacks left, the bird returns
	/// to the player and can deal damage again after resetDamage's 0.5 s; with none, it leaves.
	/// </summary>
	public virtual void  OnTriggerEnter ( Collider other   ){

		if (canAttack) {
			if (canDamage) {
				if (other.tag == "Player") {
					other.BroadcastMessage("OnDamage",1,SendMessageOptions.DontRequireReceiver);
					newVel = new Vector3(0,0,0);
					canDamage = false;
					isAggro = false;
					attackAmount -= 1;
					if (attackAmount > 0) {
						target = playerTarget;
						withPlayer = true;
						StartCoroutine(resetDamage());
					}
					if (attackAmount <= 0) {
						withPlayer = false;
						goingAway = true;
						canAttack = false;
					}
				}
				if (other.tag == "invisible") {
					if (other.gameObject.layer == 13) {
						other.BroadcastMessage("OnDamage",1,SendMessageOptions.DontRequireReceiver);
						newVel = new Vector3(0,0,0);
						canDamage = false;
						isAggro = false;
						attackAmount -= 1;
						if (attackAmount > 0) {
							target = playerTarget;
							withPlayer = true;
							StartCoroutine(resetDamage());
						}
						if (attackAmount <= 0) {
							withPlayer = false;
							goingAway = true;
							canAttack = false;
						}
					}
				}
			}
		}
	
		// Tame birds send birdTame to any Enemy-tagged object they touch.
		if (tameBirds) {
			if (other.tag == "Enemy") {
				other.BroadcastMessage("birdTame", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual IEnumerator  resetDamage (){
		yield return new WaitForSeconds(0.5f);
		canDamage = true;
	}

	public virtual IEnumerator  timedDeath (){
		yield return new WaitForSeconds(10.0f);
		Destroy(gameObject);
	}

	#endregion
}
