/*
 * A projectile that grows from zero to full size while parented, then detaches and flies in a
 * straight line toward the target it had at that moment, using a CharacterController. Online, only
 * the owner moves and destroys it, and the velocity comes from objectNetUpdate for other peers. It
 * is destroyed when it strikes a "Player", "invisible" or "Friendly" collider and deals damage,
 * or, after 0.25 s of flight, when a velocity component reads zero.
 */
using UnityEngine;

[System.Serializable]
public class ghostFireball : MonoBehaviour
{
	
	public GameObject impactParticle;
	public float speed = 14.0f;
	public int damageAmount = 4;
	
	private bool shotBall;
	/// <summary>
	/// Starts at 0 and grows to 1 in Update.
	/// </summary>
	private float scale;
	
	private GameObject target;
	private CharacterController controller;
	
	private Vector3 dir;
	
	private objectNetUpdate syncScript;
	private Vector3 vel;
	private float shotCounter;
	
	public virtual void  Start (){
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
		
		if(syncScript == null){
			syncScript = GetComponent(typeof(objectNetUpdate)) as objectNetUpdate;
		}
	}
	
	public virtual void  Update (){
		if(Network.isClient || Network.isServer){
			if(!GetComponent<NetworkView>().isMine){
				// Peers that do not own the object read the synced velocity, because their copy is
				// not moved by the controller.
				vel = syncScript.checkVelocity();
			}
			else{
				vel = controller.velocity;
			}
		}
		else{
			vel = controller.velocity;
		}
		
		//scale up over time
		if(scale < 1 && !shotBall){
			// At 2.2 per second, growth takes about 0.45 s.
			scale += Time.deltaTime * 2.2f;
			if(scale >= 1){
				shotBall = true;
				scale = 1;
				//fetch target location so we can shoot in right direction
				if(target != null){
					// Without a target, shotBall still becomes true but no direction is set, and
					// the movement branches below never run.
					transform.parent = null;
					dir = (target.transform.position - transform.position).normalized;
				}
			}
			
			//if sharing scale w/parent, compensate
			if(transform.parent != null){
				// Dividing by the parent's scale keeps the world size at scale. For example, a
				// parent at 2 and a scale of 0.5 give a local scale of 0.25.
				transform.localScale = new Vector3(scale / transform.parent.transform.localScale.x,scale / transform.parent.transform.localScale.y,scale / transform.parent.transform.localScale.z);
			}
			else{
				transform.localScale = new Vector3(scale,scale,scale);
			}
		}
		
		//check to see if we hit something
		if(Network.isServer || Network.isClient){
			if(GetComponent<NetworkView>().isMine && shotBall && target != null){
				shotCounter += Time.deltaTime;
				controller.Move(dir * Time.deltaTime * speed);
				
				//must wait a bit (stupid spawning issues)
				if(shotCounter > 0.25f){
					// vel is read before this frame's Move, so it reflects the previous movement.
					// Either the x or the y component being exactly 0 ends the shot.
					if(vel.x == 0 || vel.y == 0){
						//add particle
						if(impactParticle != null){
							Network.Instantiate(impactParticle, transform.position, Quaternion.Euler(0, 0, 0), 0);
						}
						//destroy fireball
						Destroy(gameObject);
					}
				}
			}
		}
		else{
			if(shotBall && target != null){
				shotCounter += Time.deltaTime;
				controller.Move(dir * Time.deltaTime * speed);
				
				//must wait a bit (stupid spawning issues)
				if(shotCounter > 0.25f){
					if(vel.x == 0 || vel.y == 0){
						//add particle
						if(impactParticle != null){
							Instantiate(impactParticle, transform.position, Quaternion.Euler(0, 0, 0));
						}
						//destroy fireball
						print("destroyed here");
						Destroy(gameObject);
					}
				}
			}
		}	
	}
	
	public virtual void  getTarget ( GameObject other  ){
		// Must arrive before growth finishes, since the direction is taken only at that moment.
		target = other;
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		// Before growth finishes, trigger contacts are ignored.
		if(shotBall){
			if(other.tag == "Player" || other.tag == "invisible"){
				//hurt player!
				if(Network.isServer || Network.isClient){
					if(GetComponent<NetworkView>().isMine){
						other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.AllBuffered, other.GetComponent<NetworkView>().isMine, damageAmount);
					}
				}
				else{
					other.SendMessage("OnDamage",damageAmount, SendMessageOptions.DontRequireReceiver);
				}

				if(impactParticle != null){
					Instantiate(impactParticle, transform.position, Quaternion.Euler(0, 0, 0));
				}
				Destroy(gameObject);
			}
			
			//damage friendlies too
			if(other.tag == "Friendly"){
				if(Network.isServer || Network.isClient){
					if(GetComponent<NetworkView>().isMine){
						// Friendlies take damage through networkHit, or gotHit offline. Both are
						// entry points into enemyHealth's gotHit.
						other.GetComponent<NetworkView>().RPC("networkHit", RPCMode.AllBuffered, damageAmount);
					}
				}
				else{
					other.SendMessage("gotHit", damageAmount, SendMessageOptions.DontRequireReceiver);
				}
				
				if(impactParticle != null){
					Instantiate(impactParticle, transform.position, Quaternion.Euler(0, 0, 0));
				}
				Destroy(gameObject);
			}
			
			if(other.tag == "Enemy"){
				// Enemies are excluded from collision, so the ball passes through them.
				Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
			}
		}
	}
}
