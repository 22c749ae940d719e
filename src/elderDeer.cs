/*
 * Runs a non-player deer the player can talk to: while the player is inside its trigger, pressing
 * up or tapping the middle third of a touch screen hands its dialogue lines to the object named
 * dialogueBox. When stoppedTalking is called, it triggers doLearn on learnObj, locally or through
 * a buffered RPC, then refuses further talk. At start it removes itself if the current save slot
 * already has all four powers. Outside patrol it turns to face the player, and the patrol branch
 * wanders near origPos. Each Update ends with gravity and a one-second blend from the old velocity
 * to the new one.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class elderDeer : MonoBehaviour
{
	public string[] dialogue;

	public Texture[] layTextures;

	public AudioClip finishSound;

	public GameObject learnObj;

	private GameObject target;

	private CharacterController controller;

	private float goTime;

	private float gravity;

	private float learnCounter;

	private float patrolCounter;

	private float origX;

	private bool isLaying;

	private bool learning;

	private bool onPatrol;

	private bool dir;

	private Vector3 oldVel;

	private Vector3 vel;

	private Vector3 origPos;

	private bool playerHere;

	private bool isTalking;

	private bool mobilePressed;

	private bool canTalk;

	private int saveNum;

	private GameObject dialogueBox;

	public elderDeer()
	{
		this.gravity = 1f;
		this.patrolCounter = 0.5f;
		this.isLaying = true;
		this.canTalk = true;
	}

	public void Start()
	{
		// saveNum selects the save slot; every per-slot key below appends it, so slot 2 reads
		// "jumpPower2".
		this.saveNum = PlayerPrefs.GetInt("saveNum");
		this.target = GameObject.FindGameObjectWithTag("Player");
		if (this.target != null)
		{
			Physics.IgnoreCollision(this.target.GetComponent<Collider>(), this.GetComponent<Collider>());
		}
		this.controller = (CharacterController)this.GetComponent(typeof(CharacterController));
		this.origX = this.transform.localScale.x;
		int num = PlayerPrefs.GetInt(RuntimeServices.op_Addition("jumpPower", this.saveNum));
		int num2 = PlayerPrefs.GetInt(RuntimeServices.op_Addition("dashPower", this.saveNum));
		int num3 = PlayerPrefs.GetInt(RuntimeServices.op_Addition("razorPower", this.saveNum));
		int num4 = PlayerPrefs.GetInt(RuntimeServices.op_Addition("antlerPower", this.saveNum));
		// With all four power flags at 1 for this slot, the deer is destroyed before its first
		// Update.
		if (num == 1 && num2 == 1 && num3 == 1 && num4 == 1)
		{
			Destroy(this.gameObject);
		}
	}

	public void findPlayer()
	{
		this.target = GameObject.FindGameObjectWithTag("Player");
		if (this.target != null)
		{
			Physics.IgnoreCollision(this.target.GetComponent<Collider>(), this.GetComponent<Collider>());
		}
	}

	public void Update()
	{
		// A missing target is looked up again every frame until an object with the Player tag
		// exists.
		if (this.target == null)
		{
			this.findPlayer();
		}
		float num = default(float);
		Vector3 position = this.transform.position;
		position.z = 0.5f;
		this.transform.position = position;
		if (!this.onPatrol && this.target != null)
		{
			num = Vector3.Distance(this.target.transform.position, this.transform.position);
			if (this.canTalk)
			{
				if (Input.GetButtonDown("key1down") || Input.GetAxis("p1vertical") > 0.75f || Input.GetAxis("win-dpad-vert") > 0.75f || Input.GetAxis("lin-dpad-vert") > 0.75f || Input.GetKeyDown(KeyCode.Joystick1Button6))
				{
					// Dialogue starts only while the player is inside the trigger and no
					// conversation is running; dialogueBox is looked up by name each time one
					// starts.
					if (this.playerHere && !this.isTalking)
					{
						this.isTalking = true;
						this.dialogueBox = GameObject.Find("dialogueBox");
						this.dialogueBox.SendMessage("startDialogue", this.dialogue, SendMessageOptions.DontRequireReceiver);
						this.dialogueBox.SendMessage("finishedObject", this.gameObject, SendMessageOptions.DontRequireReceiver);
						this.target.SendMessage("startedTalking", SendMessageOptions.DontRequireReceiver);
					}
				}
				if (Input.touchCount > 0)
				{
					if (!this.mobilePressed)
					{
						// A touch starts dialogue only in the middle third of the screen width,
						// computed with integer division: for width 1000 the band is x above 333
						// and below 666. mobilePressed latches after a start and clears only when
						// no touches remain, so one held touch cannot trigger twice.
						int touchIndex = 0;
						Touch[] touches = Input.touches;
						int length = touches.Length;
						while (touchIndex < length)
						{
							Vector2 touchPosition = touches[touchIndex].position;
							if (!(touchPosition.x <= (float)(Screen.width / 3)))
							{
								if (!(touches[touchIndex].position.x >= (float)(Screen.width / 3 * 2)) && this.playerHere && !this.isTalking)
								{
									this.mobilePressed = true;
									this.isTalking = true;
									this.dialogueBox = GameObject.Find("dialogueBox");
									this.dialogueBox.SendMessage("startDialogue", this.dialogue, SendMessageOptions.DontRequireReceiver);
									this.dialogueBox.SendMessage("finishedObject", this.gameObject, SendMessageOptions.DontRequireReceiver);
									this.target.SendMessage("startedTalking", SendMessageOptions.DontRequireReceiver);
								}
							}
							touchIndex++;
						}
					}
				}
				else
				{
					this.mobilePressed = false;
				}
			}
			{
				Vector3 position2 = this.target.transform.position;
				// Facing follows the player: a player to the left sets x scale to -origX, one to
				// the right sets origX, and an equal x leaves it unchanged.
				if (!(position2.x >= this.transform.position.x))
				{
					Vector3 localScale = this.transform.localScale;
					if (localScale.x != -this.origX)
					{
						Vector3 scale = this.transform.localScale;
						scale.x = -this.origX;
						this.transform.localScale = scale;
					}
				}
				Vector3 position3 = this.target.transform.position;
				if (!(position3.x <= this.transform.position.x))
				{
					Vector3 localScale2 = this.transform.localScale;
					if (localScale2.x != this.origX)
					{
						Vector3 scale2 = this.transform.localScale;
						scale2.x = this.origX;
						this.transform.localScale = scale2;
					}
				}
			}
		}
		else
		{
			this.patrolCounter -= Time.deltaTime;
			Vector3 position4;
			Vector3 position5;
			if (!(this.patrolCounter >= 0f))
			{
				// Every 1 to 2 seconds a new choice from 0 to 3 is drawn; being more than 10 units
				// right of origPos forces 0 (walk left at speed 4) and more than 10 units left
				// forces 1 (walk right), while 2 or 3 stops for 1.5 to 4 seconds and, half the
				// time, broadcasts doIdle.
				int num5 = UnityEngine.Random.Range(0, 4);
				this.patrolCounter = UnityEngine.Random.Range(1f, 2f);
				position4 = this.transform.position;
				if (!(position4.x - this.origPos.x <= 10f))
				{
					num5 = 0;
				}
				position5 = this.transform.position;
				if (!(position5.x - this.origPos.x >= -10f))
				{
					num5 = 1;
				}
				if (num5 == 0)
				{
					this.dir = false;
					this.oldVel = this.controller.velocity;
					this.vel = new Vector3(-4f, 0f, 0f);
					this.goTime = 0f;
				}
				if (num5 == 1)
				{
					this.dir = true;
					this.oldVel = this.controller.velocity;
					this.vel = new Vector3(4f, 0f, 0f);
					this.goTime = 0f;
				}
				if (num5 >= 2)
				{
					this.patrolCounter = UnityEngine.Random.Range(1.5f, 4f);
					this.oldVel = this.controller.velocity;
					this.vel = new Vector3(0f, 0f, 0f);
					this.goTime = 0f;
					int num6 = UnityEngine.Random.Range(0, 2);
					if (num6 == 1)
					{
						this.BroadcastMessage("doIdle", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			// While patrolling, facing follows the controller's actual velocity rather than the
			// chosen one.
			Vector3 velocity = this.controller.velocity;
			if (!(velocity.x >= 0f))
			{
				Vector3 localScale3 = this.transform.localScale;
				if (localScale3.x != -this.origX)
				{
					Vector3 scale3 = this.transform.localScale;
					scale3.x = -this.origX;
					this.transform.localScale = scale3;
				}
			}
			Vector3 velocity2 = this.controller.velocity;
			if (!(velocity2.x <= 0f))
			{
				if (this.transform.localScale.x != this.origX)
				{
					Vector3 scale4 = this.transform.localScale;
					scale4.x = this.origX;
					this.transform.localScale = scale4;
				}
			}
		}
		if (!this.controller.isGrounded)
		{
			// In the air, vertical speed drops by gravity times 50 per second; on the ground, a
			// small -0.25 keeps pushing into the floor so the CharacterController keeps reporting
			// isGrounded.
			this.vel.y = this.vel.y - this.gravity * 50f * Time.deltaTime;
		}
		else
		{
			this.vel.y = -0.25f;
		}
		this.goTime += Time.deltaTime;
		// goTime blends from old to new velocity over one second, and Lerp clamps values past 1:
		// at goTime 0.25 the step lies a quarter of the way from oldVel to vel.
		this.controller.Move(Vector3.Lerp(this.oldVel * Time.deltaTime, this.vel * Time.deltaTime, this.goTime));
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			// Only the first entry of a Player or invisible object broadcasts playerTarget;
			// isLaying stays false afterwards.
			if (this.isLaying)
			{
				this.isLaying = false;
				this.BroadcastMessage("playerTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
			}
			this.playerHere = true;
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			this.playerHere = false;
		}
	}

	public void finished()
	{
		this.canTalk = false;
		this.playerHere = false;
	}

	[RPC]
	public void networkHit(int amount)
	{
	}

	[RPC]
	public void networkTarget()
	{
	}

	public void stoppedTalking()
	{
		if (Network.isServer || Network.isClient)
		{
			// In a network session doLearn goes out as an AllBuffered RPC, so peers that connect
			// later also receive it.
			this.learnObj.GetComponent<NetworkView>().RPC("doLearn", RPCMode.AllBuffered, new object[0]);
		}
		else
		{
			this.learnObj.SendMessage("doLearn", SendMessageOptions.DontRequireReceiver);
		}
		// After learning, deleteKey is broadcast to this object and its children, and talking is
		// disabled for good.
		this.BroadcastMessage("deleteKey", SendMessageOptions.DontRequireReceiver);
		this.canTalk = false;
		this.playerHere = false;
		this.GetComponent<AudioSource>().PlayOneShot(this.finishSound);
	}

	public void cutShort()
	{
		// Clearing isTalking lets the conversation be started again while canTalk is still true.
		this.isTalking = false;
	}
}
