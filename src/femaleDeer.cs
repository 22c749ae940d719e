/*
 * Drives a wandering deer that reacts to the player: it patrols near its start point and halts
 * within 3 units of its target. Within 2 units of a visible target it faces the player and, after
 * 0.1 seconds and only if the slot's deerType is nonzero, tells the heart object to increase;
 * moving away tells it to decrease. goLeft overrides this with a scripted three-second walk left.
 * Gravity and velocity blending run every frame, and a deer with nothing beneath it is destroyed.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class femaleDeer : MonoBehaviour
{
	public bool startingDeer;

	private float walkSpeed;

	public GameObject heart;

	private CharacterController controller;

	private GameObject target;

	private bool onPatrol;

	private bool dir;

	private bool love;

	private float gravity;

	private float transSpeed;

	private float goTime;

	private float patrolCounter;

	private float loveCounter;

	private Vector3 oldVel;

	private Vector3 vel;

	private Vector3 origPos;

	private bool lavender;

	private bool canLove;

	private int saveNum;

	private float origX;

	public femaleDeer()
	{
		this.walkSpeed = 3f;
		this.onPatrol = true;
		this.gravity = 1f;
		this.transSpeed = 2f;
		this.patrolCounter = 0.5f;
		this.canLove = true;
	}

	public void Start()
	{
		this.origX = this.transform.localScale.x;
		this.saveNum = PlayerPrefs.GetInt("saveNum");
		this.target = GameObject.FindGameObjectWithTag("Player");
		this.controller = (CharacterController)this.GetComponent(typeof(CharacterController));
		this.origPos = this.transform.position;
		if (this.startingDeer)
		{
			// This requires an object tagged Player to exist when Start runs.
			Physics.IgnoreCollision(this.target.transform.GetComponent<Collider>(), this.GetComponent<Collider>());
			// The isBeginning flag is set on first appearance, so a starting deer shows once per
			// save slot and is destroyed on later loads.
			if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("isBeginning", this.saveNum)) == 1)
			{
				Destroy(this.gameObject);
			}
			else
			{
				PlayerPrefs.SetInt(RuntimeServices.op_Addition("isBeginning", this.saveNum), 1);
			}
		}
	}

	public void Update()
	{
		// While the goLeft coroutine runs, lavender skips patrol and love logic, but gravity and
		// movement below still apply.
		if (!this.lavender)
		{
			float num = default(float);
			if (this.target != null)
			{
				num = Vector3.Distance(this.target.transform.position, this.transform.position);
			}
			Vector3 position = this.transform.position;
			position.z = 0.5f;
			this.transform.position = position;
			if (this.onPatrol)
			{
				this.patrolCounter -= Time.deltaTime;
				if (!(this.patrolCounter >= 0f))
				{
					int choice = UnityEngine.Random.Range(0, 4);
					this.patrolCounter = UnityEngine.Random.Range(1f, 2f);
					// Choice 0 walks left and 1 walks right at speed 4, 2 or 3 stands still for
					// 1.5 to 4 seconds, and straying more than 10 units from origPos forces a
					// return.
					if (!(this.transform.position.x - this.origPos.x <= 10f))
					{
						choice = 0;
					}
					if (!(this.transform.position.x - this.origPos.x >= -10f))
					{
						choice = 1;
					}
					if (choice == 0)
					{
						this.dir = false;
						this.oldVel = this.controller.velocity;
						this.vel = new Vector3(-4f, 0f, 0f);
						this.goTime = 0f;
					}
					if (choice == 1)
					{
						this.dir = true;
						this.oldVel = this.controller.velocity;
						this.vel = new Vector3(4f, 0f, 0f);
						this.goTime = 0f;
					}
					if (choice >= 2)
					{
						this.patrolCounter = UnityEngine.Random.Range(1.5f, 4f);
						this.oldVel = this.controller.velocity;
						this.vel = new Vector3(0f, 0f, 0f);
						this.goTime = 0f;
					}
				}
			}
			if (this.target != null)
			{
				// At exactly 3 units neither condition holds, so the current patrol state is kept.
				if (!(num >= 3f) && this.onPatrol)
				{
					this.onPatrol = false;
					this.oldVel = this.controller.velocity;
					this.vel = new Vector3(0f, 0f, 0f);
					this.goTime = 0f;
				}
				if (!(num <= 3f) && !this.onPatrol)
				{
					this.onPatrol = true;
				}
			}
			if (this.canLove && this.target != null && !(this.target.tag == "invisible"))
			{
				if (!(num >= 2f))
				{
					this.oldVel = this.controller.velocity;
					this.vel = new Vector3(0f, 0f, 0f);
					if (!(this.transform.position.x <= this.target.transform.position.x))
					{
						Vector3 scale = this.transform.localScale;
						scale.x = -this.origX;
						this.transform.localScale = scale;
					}
					if (!(this.transform.position.x >= this.target.transform.position.x))
					{
						Vector3 scale2 = this.transform.localScale;
						scale2.x = this.origX;
						this.transform.localScale = scale2;
					}
					this.loveCounter += Time.deltaTime;
					// Love needs more than 0.1 seconds spent continuously within 2 units. Offline
					// the heart gets a direct message, and in a session an RPC to all peers; love
					// blocks a second increase until the player leaves.
					if (!(this.loveCounter <= 0.1f) && !this.love)
					{
						int num3 = PlayerPrefs.GetInt(RuntimeServices.op_Addition("deerType", this.saveNum));
						if (num3 != 0)
						{
							this.love = true;
							if (!Network.isServer && !Network.isClient)
							{
								this.heart.SendMessage("increase", SendMessageOptions.DontRequireReceiver);
							}
							else
							{
								this.heart.GetComponent<NetworkView>().RPC("increase", RPCMode.All, new object[0]);
							}
						}
					}
				}
				else
				{
					// Leaving the 2-unit range resets the timer and sends decrease only if an
					// increase was sent.
					this.loveCounter = 0f;
					if (this.love)
					{
						this.love = false;
						if (!Network.isServer && !Network.isClient)
						{
							this.heart.SendMessage("decrease", SendMessageOptions.DontRequireReceiver);
						}
						else
						{
							this.heart.GetComponent<NetworkView>().RPC("decrease", RPCMode.All, new object[0]);
						}
					}
				}
			}
		}
		if (!this.controller.isGrounded)
		{
			this.vel.y = this.vel.y - this.gravity * 50f * Time.deltaTime;
		}
		else
		{
			this.vel.y = -0.25f;
		}
		this.goTime += Time.deltaTime;
		this.controller.Move(Vector3.Lerp(this.oldVel * Time.deltaTime, this.vel * Time.deltaTime, this.goTime));
		RaycastHit raycastHit = default(RaycastHit);
		// With no collider anywhere below, the deer is destroyed; in a session only the server
		// does this, through Network.Destroy, and clients do nothing.
		if (Physics.Raycast(this.transform.position, -this.transform.up, out raycastHit))
		{
		}
		else if (Network.isServer || Network.isClient)
		{
			if (Network.isServer)
			{
				Network.Destroy(this.gameObject);
			}
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	public void newTarget(GameObject other)
	{
		// Only Player or invisible objects are accepted as targets.
		if (other.tag == "Player" || other.tag == "invisible")
		{
			this.target = other;
		}
	}

	public IEnumerator goLeft()
	{
		this.lavender = true;
		this.oldVel = this.controller.velocity;
		this.vel = new Vector3(-4f, 0f, 0f);
		this.goTime = 0f;
		yield return new WaitForSeconds(3f);
		this.oldVel = this.controller.velocity;
		this.vel = new Vector3(0f, 0f, 0f);
		this.goTime = 0f;
		this.lavender = false;
	}

	public void alreadyUsed()
	{
		this.canLove = false;
	}
}
