/*
 * Shows a heart above a parent deer that fills over five seconds while activated and empties while
 * not, showing one of five textures for each second. increase and decrease, sent directly or as
 * RPCs, start and stop the fill, and decrease also throws away any progress. Past five seconds it
 * spawns a light ray and finishes once: offline the fawn is instantiated, and on a server a
 * mateRespawn RPC goes to multiplayerGameManager. At Start it broadcasts returnId with itself to
 * the parent of the object below; receiveId stores a block id that spawnBaby forwards to the fawn.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class heart : MonoBehaviour
{
	public Texture[] textures;

	public GameObject lightRay;

	public GameObject babyDeer;

	public AudioClip heartSound;

	private bool isActivated;

	private bool isFinished;

	private float counter;

	private int blockId;

	private int saveNum;

	public heart()
	{
	}

	public void Start()
	{
		this.saveNum = PlayerPrefs.GetInt("saveNum");
		RaycastHit raycastHit = default(RaycastHit);
		if (Physics.Raycast(this.transform.position, -this.transform.up, out raycastHit) && raycastHit.transform.parent != null)
		{
			raycastHit.transform.parent.BroadcastMessage("returnId", this.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Update()
	{
		if (!this.isFinished)
		{
			float num = -0.5f;
			Vector3 position = this.transform.position;
			position.z = num;
			this.transform.position = position;
			// The heart mirrors its parent's facing: a negative parent x scale gives -0.75.
			if (!(this.transform.parent.localScale.x >= 0f))
			{
				Vector3 scale = this.transform.localScale;
				scale.x = -0.75f;
				this.transform.localScale = scale;
			}
			else
			{
				Vector3 scale2 = this.transform.localScale;
				scale2.x = 0.75f;
				this.transform.localScale = scale2;
			}
			if (this.isActivated)
			{
				this.counter += Time.deltaTime;
			}
			else
			{
				// While inactive, the counter runs back toward 0 and is clamped there.
				this.counter -= Time.deltaTime;
				if (!(this.counter >= 0f))
				{
					this.counter = 0f;
				}
			}
			// Each whole second picks a texture, so a counter of 2.3 shows textures[2]; exact
			// whole values such as 2.0 change nothing that frame. The array needs at least five
			// entries.
			if (!(this.counter <= 0f) && !(this.counter >= 1f) && !(this.GetComponent<Renderer>().material.mainTexture == this.textures[0]))
			{
				this.GetComponent<Renderer>().material.mainTexture = this.textures[0];
			}
			if (!(this.counter <= 1f) && !(this.counter >= 2f) && !(this.GetComponent<Renderer>().material.mainTexture == this.textures[1]))
			{
				this.GetComponent<Renderer>().material.mainTexture = this.textures[1];
			}
			if (!(this.counter <= 2f) && !(this.counter >= 3f) && !(this.GetComponent<Renderer>().material.mainTexture == this.textures[2]))
			{
				this.GetComponent<Renderer>().material.mainTexture = this.textures[2];
			}
			if (!(this.counter <= 3f) && !(this.counter >= 4f) && !(this.GetComponent<Renderer>().material.mainTexture == this.textures[3]))
			{
				this.GetComponent<Renderer>().material.mainTexture = this.textures[3];
			}
			if (!(this.counter <= 4f) && !(this.counter >= 5f) && !(this.GetComponent<Renderer>().material.mainTexture == this.textures[4]))
			{
				this.GetComponent<Renderer>().material.mainTexture = this.textures[4];
			}
			// Past five seconds the light ray and the fawn are spawned once, because isFinished is
			// then set and this branch no longer runs.
			if (!(this.counter <= 5f))
			{
				UnityEngine.Object.Instantiate(this.lightRay, this.transform.position, Quaternion.Euler(90f, 0f, 0f));
				// On a client, isFinished is set without spawning anything; offline play and the
				// server go through spawnBaby.
				if (!Network.isServer && !Network.isClient)
				{
					this.spawnBaby();
				}
				else if (Network.isServer)
				{
					this.spawnBaby();
				}
				else
				{
					this.isFinished = true;
				}
				this.GetComponent<ParticleSystem>().Stop();
				this.GetComponent<Renderer>().enabled = false;
			}
		}
	}

	[RPC]
	public void increase()
	{
		if (!this.isFinished)
		{
			this.isActivated = true;
			this.GetComponent<ParticleSystem>().Play();
			this.GetComponent<Renderer>().enabled = true;
			this.GetComponent<AudioSource>().PlayOneShot(this.heartSound);
		}
	}

	[RPC]
	public void decrease()
	{
		if (!this.isFinished)
		{
			this.isActivated = false;
			this.GetComponent<ParticleSystem>().Stop();
			this.GetComponent<Renderer>().enabled = false;
			// Resetting the counter makes any interruption restart the five-second fill from zero.
			this.counter = 0f;
		}
	}

	public void receiveId(int theId)
	{
		this.blockId = theId;
	}

	public void spawnBaby()
	{
		if (!this.isFinished)
		{
			this.isFinished = true;
			if (!Network.isServer && !Network.isClient)
			{
				if (this.babyDeer != null)
				{
					int num = PlayerPrefs.GetInt(RuntimeServices.op_Addition("gameMode", this.saveNum));
					// In gameMode 1 the current player position and block are copied into the save
					// keys, and the GUI is told to show its save fade.
					if (num == 1)
					{
						PlayerPrefs.SetFloat(RuntimeServices.op_Addition("saveX", this.saveNum), PlayerPrefs.GetFloat(RuntimeServices.op_Addition("playerX", this.saveNum)));
						PlayerPrefs.SetFloat(RuntimeServices.op_Addition("saveY", this.saveNum), PlayerPrefs.GetFloat(RuntimeServices.op_Addition("playerY", this.saveNum)));
						PlayerPrefs.SetInt(RuntimeServices.op_Addition("saveBlock", this.saveNum), PlayerPrefs.GetInt(RuntimeServices.op_Addition("playerBlock", this.saveNum)));
						GameObject gameObject = GameObject.Find("GUI");
						if (gameObject != null)
						{
							gameObject.BroadcastMessage("savedGameFade", SendMessageOptions.DontRequireReceiver);
						}
					}
					// The fawn appears half a unit above the parent's position and receives
					// blockId only when it is nonzero.
					GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(this.babyDeer, this.transform.parent.position + new Vector3(0f, 0.5f, 0f), Quaternion.Euler(0f, 0f, 0f));
					if (this.blockId != 0)
					{
						gameObject2.BroadcastMessage("receiveId", this.blockId, SendMessageOptions.DontRequireReceiver);
					}
					int num2 = PlayerPrefs.GetInt(RuntimeServices.op_Addition("firstBaby", this.saveNum));
					// firstBaby is set only when tutorialBox is found; otherwise the tutorial is
					// tried again on a later fawn.
					if (num2 == 0)
					{
						GameObject gameObject3 = GameObject.Find("tutorialBox");
						if (gameObject3 != null)
						{
							gameObject3.BroadcastMessage("setTutorial", new Vector2(7f, 1f), SendMessageOptions.DontRequireReceiver);
							PlayerPrefs.SetInt(RuntimeServices.op_Addition("firstBaby", this.saveNum), 1);
						}
					}
				}
			}
			else
			{
				GameObject gameObject4 = GameObject.Find("multiplayerGameManager");
				// In a session, spawning goes through a mateRespawn RPC to all peers that carries
				// this heart's position.
				gameObject4.GetComponent<NetworkView>().RPC("mateRespawn", RPCMode.All, new object[]
				{
					this.transform.position
				});
			}
		}
	}
}
