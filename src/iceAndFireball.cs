/*
 * A charged projectile. While charging, it grows and cycles charge textures. When the power input
 * is released or it reaches maxSize, it detaches from its parent and flies under gravity through a
 * CharacterController while cycling blast textures. Hits send fire or freeze messages scaled by
 * the speed built up during charging, either directly or as RPCs when networked. A solid collider
 * or touching ground calls doDestroy, which spawns an explosion sized by goTime.
 */
using UnityEngine;


[System.Serializable]
public class iceAndFireball : MonoBehaviour 
{

	public Texture[] chargeTextures;
	public Texture[] blastTextures;
	
	public float maxSize = 2.0f;
	public float chargeSpeed = 2.0f;
	public float speedIncrease = 2.0f;
	
	
	
	public GameObject explosionParticle;
	
	public bool isIce = false;
	
	private float goTime = 0.0f;
	private float counter = 0.0f;
	
	private bool charging = true;
	
	private bool goingRight = false;
	private bool goingLeft = false;
	
	/// <summary>
	/// Index of the next animation frame, shared by the charge and blast loops and reset to 0
	/// whenever counter wraps.
	/// </summary>
	private int i = 0;
	
	private float speed = 12.0f;
	
	private CharacterController controller;
	
	private Vector3 vel;
	

	void Awake () 
	{
		GetComponent<Renderer>().material.mainTexture = null;
		transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
		
		controller = (CharacterController) GetComponent(typeof(CharacterController));
	}

	void Update () 
	{
		
		// When networked, only the owning view sends setBlast to every peer; offline, the blast
		// fires directly.
		if((Input.GetKeyUp("left shift") || Input.GetButtonUp("p1power")) && charging)
		{
			if(Network.isServer || Network.isClient)
			{
				if(GetComponent<NetworkView>().isMine)
				{			
					GetComponent<NetworkView>().RPC("setBlast", RPCMode.All);
				}
			}
			else
			{
				charging = false;
				setBlast();
			}			
		}
		
		if(OuyaSDK.OuyaInput.GetButtonUp (0, 97))
		{
			charging = false;
			setBlast();
		}
		
		if(charging)
		{
			// goTime rises by chargeSpeed/12 per second, so with the default 2 it reaches 1 (scale
			// 2) in six seconds. Meanwhile speed grows from 12 by speedIncrease times chargeSpeed,
			// which is 4 per second.
			goTime += Time.deltaTime / (12 / chargeSpeed);
			speed += Time.deltaTime * (speedIncrease * chargeSpeed);
			transform.localScale = Vector3.Lerp(new Vector3(0.35f, 0.35f, 0.35f), new Vector3(2, 2, 2), goTime);
			// counter advances 16 per second. A texture is swapped when counter passes i, so
			// frames step about every 1/16 second and wrap at the array end.
			counter += Time.deltaTime * 16;
			if(counter > i)
			{
				if(GetComponent<Renderer>().material.mainTexture != chargeTextures[i])
				{
					GetComponent<Renderer>().material.mainTexture = chargeTextures[i];
					i++;
				}
			}
			if(counter > chargeTextures.Length-1)
			{
				counter = 0;
				i = 0;
			}
			
			// Automatic release. With maxSize 2, this fires near goTime 0.99, about 5.9 seconds
			// into a default charge, when speed is about 35.6.
			if(transform.localScale.x >= maxSize * 0.99f)
			{
				charging = false;
				setBlast();
			}
		}
		else
		{
			counter += Time.deltaTime * 16;
			if(counter > i)
			{
				if(GetComponent<Renderer>().material.mainTexture != blastTextures[i])
				{
					GetComponent<Renderer>().material.mainTexture = blastTextures[i];
					i++;
				}
			}
			if(counter > blastTextures.Length-1)
			{
				counter = 0;
				i = 0;
			}
			
			float angle = Quaternion.LookRotation(controller.velocity).z;
			Quaternion rotation = transform.rotation;
			rotation.z = angle;
			transform.rotation = rotation;
			
				// Applies gravity of 50 units per second squared to the launch velocity; movement
				// stays in the x/y plane.
				vel.y += -50 * Time.deltaTime;
				
				controller.Move( new Vector3(vel.x * Time.deltaTime, vel.y * Time.deltaTime, 0));
			
		}

		// Checked in both phases, so touching ground also ends a projectile that is still
		// charging.
		if(controller.isGrounded)
		{
			print("fire was grounded");
			doDestroy();
		}
	}
	
	public void mobilePowerButtonUp()
	{
		charging = false;
		setBlast();
	}
	
	[RPC]
	public void setBlast()
	{
		charging = false;
		
		if(Network.isServer || Network.isClient)
		{
			if(GetComponent<NetworkView>().isMine)
			{
				doBlast();
			}
		}
		else
		{
			doBlast();
		}
	}
	
	void doBlast ()
	{

		// The parent's x scale sign gives facing: positive launches right, otherwise left. Launch
		// speed is 1.5 times the charged speed with an upward 3. For example, a default charge
		// released at 3 seconds has speed 24 and launches at x speed 36.
		if(transform.parent.transform.localScale.x > 0)
		{
			transform.parent = null;
			goingRight = true;
			vel = new Vector3(speed * 1.5f, 3, 0);
		}
		else
		{
			transform.parent = null;
			goingLeft = true;
			vel = new Vector3(-speed * 1.5f, 3, 0);
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player" || other.tag == "invisible")
		{
			// Keeps the projectile from being blocked by its caster or by invisible objects.
			Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
		}
		
		if(!charging && other.tag != "Player" && other.tag != "invisible" && other.name != "fireball(Clone)" && other.name != "iceball(Clone)")
		{
			// Damage is speed/6 rounded down: the starting speed 12 gives 2, and a speed of 35
			// gives 5. Ice sends three times this as a freeze amount.
			int damageAmount = Mathf.FloorToInt(speed / 6);
			
			if(Network.isServer || Network.isClient)
			{
				if(GetComponent<NetworkView>().isMine)
				{
					if(!isIce)
					{
						if(other.gameObject.GetComponent<NetworkView>() != null)
						{
							other.gameObject.GetComponent<NetworkView>().RPC("networkHit", RPCMode.All, damageAmount);	
						}
					}
					else
					{
						float freezeAmount =  damageAmount * 3;
						
						if(other.gameObject.GetComponent<NetworkView>() != null)
						{
							other.gameObject.GetComponent<NetworkView>().RPC("networkFrozen", RPCMode.All, freezeAmount);	
						}
					}
				}
			}
			else
			{
				if(!isIce)
				{
					other.BroadcastMessage("hitWithFire", SendMessageOptions.DontRequireReceiver);
					other.BroadcastMessage("gotHit", damageAmount, SendMessageOptions.DontRequireReceiver);
					other.BroadcastMessage("projectileHit", damageAmount, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					other.BroadcastMessage("gotFrozen", (float)(damageAmount * 3), SendMessageOptions.DontRequireReceiver);
				}
			}
			
			// Triggers are passed through; only a solid collider ends the projectile.
			if(!other.GetComponent<Collider>().isTrigger)
			{
				print("fire hit " + other.GetComponent<Collider>().name);
				doDestroy();
			}
			
			if(other.tag == "triggerobject")
			{
				// Offline, the message goes straight to the object. Networked, only the owner
				// sends the RPC, so it runs once on each peer.
				if(!Network.isServer && !Network.isClient)
				{
					other.BroadcastMessage("lightFire", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					if(GetComponent<NetworkView>().isMine)
					{
						other.GetComponent<NetworkView>().RPC("networkLightFire", RPCMode.All);
					}
				}
			}

		}
	}
	
	void doDestroy ()
	{
		if(explosionParticle != null)
		{
			GameObject spawnedExplosion = (GameObject) Instantiate(explosionParticle, transform.position + new Vector3(0, 0.65f, 0), Quaternion.Euler(0, 0, 0));
			
			Transform explodeParticle = spawnedExplosion.transform.GetChild(0);
			ParticleSystem explodeParticlePs = (ParticleSystem) explodeParticle.GetComponent(typeof(ParticleSystem));
			// Explosion size follows the charge: goTime 0 gives size 1, and a full charge gives
			// about 13.
			explodeParticlePs.startSize = goTime * 12 + 1;
		}
		
		Destroy(gameObject);
	}
	
}
