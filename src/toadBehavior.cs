/*
 * Runs a toad boss that becomes aggressive when newTarget receives a Player or invisible object,
 * which also creates a boss health bar and starts boss music. While it has a target, the server,
 * or the only peer when offline, picks a tongue or baby attack every three seconds. It starts each
 * attack directly when offline or through an RPC to all peers when networked. The tongue is
 * animated by scaling it in Update. Damage lands only while the mouth is open, and at zero health
 * doDeath spawns the death animation and rewards and removes the bar and music. The toad
 * disengages and restores its health when the target is more than 60 units away horizontally.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class toadBehavior : MonoBehaviour
{
	public int health = 30;
	public GameObject babyToad;
	public GameObject babyToad2;
	public GameObject tonguePoint;
	public GameObject tongue;
	public GameObject tongueTip;
	public AudioClip growlSound;
	public AudioClip tongueSound;
	public GameObject healthBar;
	public GameObject blood;
	public Material hurtMaterial;
	public GameObject deathAnimation;
	public GameObject[] reward;
	public GameObject toadParticle;
	private bool isAggro;
	private GameObject target;
	private GameObject bossBar;
	private GameObject music;
	/// <summary>
	/// tongueAttack makes Update scale the tongue, and isAttacking stops new attacks from being
	/// chosen until the current one clears it.
	/// </summary>
	private bool tongueAttack;
	private bool babyAttack;
	private bool isAttacking;
	private bool growing = true;
	private float attackCounter;
	private int origHealth;
	private bool canDamage = true;
	/// <summary>
	/// mouthOpen is the only window in which takeHealth lands damage, and canDamage and canHurt are
	/// cooldowns cleared by resetDamage and resetHurt.
	/// </summary>
	private bool mouthOpen;
	private bool canHurt = true;
	private Material origMaterial;

	public virtual void Start()
	{
		// Once detached, tonguePoint no longer follows the toad's transform, so doDeath has to
		// destroy it separately.
		tonguePoint.transform.parent = null;
		music = GameObject.Find("Music");
		origHealth = health;
		// Cached so materialChange can put the normal material back after the hurt flash.
		origMaterial = GetComponent<Renderer>().material;
	}

	public virtual void Update()
	{
		if (target != null && isAggro)
		{
			// Attacks are chosen only offline or on the server, and clients receive them through
			// the RPCs.
			if ((!Network.isServer && !Network.isClient) || Network.isServer)
			{
				if (!isAttacking)
				{
					attackCounter += Time.deltaTime;
					if (!(attackCounter <= 3f))
					{
						// The integer Range excludes 3, giving 0, 1 or 2. Results 0 and 1 use the
						// tongue only when the target is more than 2 units to the left, so with
						// the toad at x = 10, a target at x = 7 gets the tongue and one at x = 9
						// gets babies.
						int num = UnityEngine.Random.Range(0, 3);
						if (num == 0 || num == 1)
						{
							if (!(target.transform.position.x >= base.transform.position.x - 2f))
							{
								if (!Network.isServer && !Network.isClient)
								{
									StartCoroutine_Auto(doTongueAttack());
								}
								else if (Network.isServer)
								{
									GetComponent<NetworkView>().RPC("doTongueAttack", RPCMode.All);
								}
							}
							else if (!Network.isServer && !Network.isClient)
							{
								StartCoroutine_Auto(doBabyAttack());
							}
							else if (Network.isServer)
							{
								GetComponent<NetworkView>().RPC("doBabyAttack", RPCMode.All);
							}
						}
						if (num == 2)
						{
							if (!Network.isServer && !Network.isClient)
							{
								StartCoroutine_Auto(doBabyAttack());
							}
							else if (Network.isServer)
							{
								GetComponent<NetworkView>().RPC("doBabyAttack", RPCMode.All);
							}
						}
						// The three-second timer only runs again after the attack clears
						// isAttacking.
						isAttacking = true;
						attackCounter = 0f;
					}
				}
			}
			RaycastHit hitInfo = default(RaycastHit);
			// This check runs on every peer. If nothing is below the toad, it removes the bar and
			// the music and destroys itself.
			if (Physics.Raycast(base.transform.position, -base.transform.up, out hitInfo))
			{
			}
			else
			{
				if (bossBar != null)
				{
					if (Network.isServer)
					{
						bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
					}
					else
					{
						UnityEngine.Object.Destroy(bossBar);
					}
				}
				if (Network.isServer || Network.isClient)
				{
					music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
				}
				else
				{
					music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
				}
				UnityEngine.Object.Destroy(base.gameObject);
			}
			if (tongueAttack)
			{
				if (growing)
				{
					float x2;
					// The tongue's x scale grows by 60 per second until it passes 20, about a
					// third of a second, and then shrinks at the same rate.
					tongue.transform.localScale = new Vector3(x2 = tongue.transform.localScale.x + 60f * Time.deltaTime, tongue.transform.localScale.y, tongue.transform.localScale.z);
					if (!(tongue.transform.localScale.x <= 20f))
					{
						growing = false;
					}
				}
				else
				{
					float x4;
					tongue.transform.localScale = new Vector3(x4 = tongue.transform.localScale.x - 60f * Time.deltaTime, tongue.transform.localScale.y, tongue.transform.localScale.z);
					// Once the scale drops below zero, it is clamped to 0 and the attack ends,
					// which frees isAttacking and closes the mouth.
					if (!(tongue.transform.localScale.x >= 0f))
					{
						float y;
						tongue.transform.localScale = new Vector3(y = 0f, tongue.transform.localScale.y, tongue.transform.localScale.z);
						growing = true;
						tongueAttack = false;
						isAttacking = false;
						mouthOpen = false;
					}
				}
				// Placing the tongue at half its length and the tip at its full length keeps the
				// tongue's base at tonguePoint. For example, a scale of 20 puts the tongue at z =
				// 10 and the tip at z = 20.
				tongue.transform.localPosition = new Vector3(tongue.transform.localPosition.x, tongue.transform.localPosition.y, tongue.transform.localScale.x / 2f);
				tongueTip.transform.localPosition = new Vector3(tongueTip.transform.localPosition.x, tongueTip.transform.localPosition.y, tongue.transform.localScale.x);
			}
			else
			{
				// Between tongue attacks, tonguePoint turns its forward axis toward the target so
				// that the next tongue extends at it.
				tonguePoint.transform.LookAt(target.transform);
			}
			// This is the absolute horizontal distance. For example, with a target at x = -70 and
			// the toad at x = 0, it is 70, which is past 60 and disengages.
			float num2 = target.transform.position.x - base.transform.position.x;
			if (!(num2 >= 0f))
			{
				num2 *= -1f;
			}
			if (!(num2 <= 60f))
			{
				isAggro = false;
				target = null;
				isAttacking = false;
				mouthOpen = false;
				// Health is restored and the bar and music are removed, so a later newTarget
				// starts a fresh fight with a new bar.
				health = origHealth;
				if (bossBar != null)
				{
					if (Network.isServer)
					{
						bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
					}
					else
					{
						UnityEngine.Object.Destroy(bossBar);
					}
				}
				if (Network.isServer || Network.isClient)
				{
					music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
				}
				else
				{
					music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public virtual void newTarget(GameObject other)
	{
		// A target is accepted only while the toad has none, so later calls are ignored until it
		// disengages.
		if (target == null && (other.tag == "Player" || other.tag == "invisible"))
		{
			if (bossBar == null)
			{
				GameObject gameObject = null;
				// Clients do not create the bar, so bossBar stays null on them and they still set
				// target and isAggro.
				if (!Network.isServer && !Network.isClient)
				{
					gameObject = (GameObject)UnityEngine.Object.Instantiate(healthBar, new Vector3(0.5f, 0.95f, 0f), Quaternion.Euler(0f, 0f, 0f));
					bossBar = gameObject;
					bossBar.BroadcastMessage("getBossHealth", health, SendMessageOptions.DontRequireReceiver);
					music.SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
				}
				else if (Network.isServer)
				{
					gameObject = (GameObject)Network.Instantiate(healthBar, new Vector3(0.5f, 0.95f, 0f), Quaternion.Euler(0f, 0f, 0f), 0);
					bossBar = gameObject;
					bossBar.GetComponent<NetworkView>().RPC("getBossHealth", RPCMode.All, health);
					music.GetComponent<NetworkView>().RPC("startBossSong", RPCMode.All);
				}
			}
			target = other;
			isAggro = true;
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		// Contact damage of 1 is applied at most once per second because canDamage stays false
		// until resetDamage runs.
		if (other.tag == "Player" || other.tag == "invisible")
		{
			if (canDamage)
			{
				canDamage = false;
				if (Network.isServer || Network.isClient)
				{
					other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.All, other.GetComponent<NetworkView>().isMine, 1);
				}
				else
				{
					other.BroadcastMessage("OnDamage", 1, SendMessageOptions.DontRequireReceiver);
				}
				Vector3 a = default(Vector3);
				// Blood spawns at the midpoint between the toad and the player.
				a = (base.transform.position + other.transform.position) / 2f;
				if (Network.isServer || Network.isClient)
				{
					Network.Instantiate(blood, a, Quaternion.Euler(0f, 0f, 0f), 0);
				}
				else
				{
					UnityEngine.Object.Instantiate(blood, a, Quaternion.Euler(0f, 0f, 0f));
				}
				StartCoroutine_Auto(resetDamage());
			}
		}
	}

	[RPC]
	public virtual void networkTarget()
	{
	}

	[RPC]
	public virtual void takeHealth(int amount)
	{
		// Hits land only while the mouth is open, and canHurt limits them to one every 0.2
		// seconds.
		if (mouthOpen && canHurt)
		{
			canHurt = false;
			health -= amount;
			if (Network.isServer || Network.isClient)
			{
				// Only the peer that created the bar in newTarget holds it and relays the update.
				if (bossBar != null)
				{
					bossBar.GetComponent<NetworkView>().RPC("updateHealth", RPCMode.All, health);
				}
			}
			else
			{
				bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
			}
			if (health <= 0)
			{
				// The defeat is saved to PlayerPrefs before the achievement check, which reads it
				// through the achievement manager if that object exists.
				PlayerPrefs.SetInt("toadDefeated", 1);
				GameObject gameObject = GameObject.Find("achievementManager");
				if (gameObject != null)
				{
					gameObject.SendMessage("checkBossAchieve", SendMessageOptions.DontRequireReceiver);
				}
				// Only offline or the server runs doDeath, and the server then spreads the removal
				// to clients by RPC.
				if (!Network.isServer && !Network.isClient)
				{
					doDeath();
				}
				else if (Network.isServer)
				{
					doDeath();
				}
			}
			StartCoroutine_Auto(materialChange());
			StartCoroutine_Auto(resetHurt());
		}
	}

	public virtual IEnumerator resetHurt()
	{
		yield return new WaitForSeconds(0.2f);
		canHurt = true;
	}

	public virtual IEnumerator materialChange()
	{
		// The current texture is carried across each material swap, so the animator's current
		// frame stays visible through the 0.1 second hurt flash.
		Texture lastTxtr1 = GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = hurtMaterial;
		GetComponent<Renderer>().material.mainTexture = lastTxtr1;
		yield return new WaitForSeconds(0.1f);
		Texture lastTxtr2 = GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = origMaterial;
		GetComponent<Renderer>().material.mainTexture = lastTxtr2;
	}

	public virtual IEnumerator resetDamage()
	{
		yield return new WaitForSeconds(1f);
		canDamage = true;
	}

	[RPC]
	public virtual IEnumerator doTongueAttack()
	{
		// The mouth opens 0.35 seconds before the tongue extends, so hits can land during the
		// wind-up.
		mouthOpen = true;
		// BroadcastMessage reaches any method named tongueAttack on this object and its children
		// by name.
		BroadcastMessage("tongueAttack", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.35f);
		GetComponent<AudioSource>().PlayOneShot(tongueSound);
		// Setting this hands the tongue over to Update, which ends the attack when the tongue has
		// fully retracted.
		tongueAttack = true;
	}

	[RPC]
	public virtual IEnumerator doBabyAttack()
	{
		babyAttack = true;
		mouthOpen = true;
		BroadcastMessage("babyAttack", SendMessageOptions.DontRequireReceiver);
		toadParticle.GetComponent<ParticleSystem>().Play();
		GetComponent<AudioSource>().PlayOneShot(growlSound);
		GameObject gameObject = GameObject.Find("001 - Camera/Gameplay Camera");
		// Find depends on this exact hierarchy path, and Find returns null when the camera is
		// missing.
		gameObject.BroadcastMessage("startShaking", 3.4f, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(2.5f);
		// Six babies are spawned 0.15 seconds apart after the 2.5 second wind-up, so the attack
		// lasts about 2.5 + 6 × 0.15 = 3.4 seconds, the same length as the shake.
		for (int i = 0; i < 6; i++)
		{
			// A client spawns nothing here, because the server's Network.Instantiate copies reach
			// the clients.
			if (!Network.isServer && !Network.isClient)
			{
				UnityEngine.Object.Instantiate(babyToad, tonguePoint.transform.position, Quaternion.Euler(0f, 0f, 0f));
			}
			else if (Network.isServer)
			{
				Network.Instantiate(babyToad, tonguePoint.transform.position, Quaternion.Euler(0f, 0f, 0f), 0);
			}
			yield return new WaitForSeconds(0.15f);
		}
		toadParticle.GetComponent<ParticleSystem>().Stop();
		babyAttack = false;
		isAttacking = false;
		mouthOpen = false;
	}

	public virtual void tongueHitTarget()
	{
		print("hit worked");
		// A hit during a tongue attack makes the tongue start retracting at once instead of
		// growing to full length.
		if (tongueAttack)
		{
			growing = false;
		}
		else
		{
			growing = true;
		}
	}

	public virtual void doDeath()
	{
		if (!Network.isServer && !Network.isClient)
		{
			UnityEngine.Object.Instantiate(deathAnimation, base.transform.position, Quaternion.Euler(0f, 0f, 0f));
		}
		else if (Network.isServer)
		{
			Network.Instantiate(deathAnimation, base.transform.position, Quaternion.Euler(0f, 0f, 0f), 0);
		}
		if (reward.Length > 0)
		{
			// Each reward prefab is spawned once at the toad's position.
			for (int i = 0; i < reward.Length; i++)
			{
				Vector3 position = new Vector3(UnityEngine.Random.Range(-14f, 14f), UnityEngine.Random.Range(10f, 22f), 0f);
				GameObject gameObject = null;
				if (!Network.isServer && !Network.isClient)
				{
					gameObject = (GameObject)UnityEngine.Object.Instantiate(reward[i], base.transform.position, Quaternion.Euler(0f, 0f, 0f));
				}
				else if (Network.isServer)
				{
					gameObject = (GameObject)Network.Instantiate(reward[i], base.transform.position, Quaternion.Euler(0f, 0f, 0f), 0);
				}
			}
		}
		// tonguePoint was detached in Start, so destroying the toad does not remove it.
		UnityEngine.Object.Destroy(tonguePoint);
		// Offline, the toad removes itself directly. When networked, the RPCs make every peer
		// delete the bar, stop the music and run doDestroy.
		if (!Network.isServer && !Network.isClient)
		{
			bossBar.BroadcastMessage("deleteBar", SendMessageOptions.DontRequireReceiver);
			music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			print("bar should have been deleted");
			bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
			music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
			GetComponent<NetworkView>().RPC("doDestroy", RPCMode.All);
		}
	}

	[RPC]
	public virtual void doDestroy()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public virtual void Main()
	{
	}
}
