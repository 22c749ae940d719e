/*
 * Drives a six-slot item bar. Digit keys, bumpers, bar-step buttons and switchAssign messages
 * choose the active slot, move the selector graphic over it and call resetBar, which raises the
 * bar and restarts its hide timer. Update lowers the bar after three idle seconds and, if no
 * joystick is connected, asks itemBarButton to show itself. Power presses from touch or buttons
 * are broadcast to the player with the active slot and the item id that updateSlotId stored for
 * it. The player is found by name offline and otherwise comes from getPlayer.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class gameplaySelector : MonoBehaviour
{
	public GUITexture selector;

	public GUITexture[] slots;

	public GUIText[] amounts;

	public GUITexture mobilePowerButton;

	public GameObject itemBarButton;

	/// <summary>
	/// One-based index of the active slot, kept in 1..6 by every setter; array lookups subtract
	/// one.
	/// </summary>
	private int assignSlot;

	/// <summary>
	/// Seconds since the last resetBar; starting at 3 means the bar begins sliding away on the
	/// first frame.
	/// </summary>
	private float counter;

	/// <summary>
	/// Seconds spent sliding down, used directly as the Lerp factor, so the slide ends once it
	/// reaches 1.
	/// </summary>
	private float goTime;

	/// <summary>
	/// Item id per slot, indexed from zero and filled by updateSlotId; Start seeds six zeros.
	/// </summary>
	private UnityScript.Lang.Array slotId;

	private UnityScript.Lang.Array slotAmount;

	private GameObject player;

	private int reincarnationType;

	private bool canUsePower;

	private bool mobilePositionState;

	private int saveNum;

	private bool showingButton;

	/// <summary>
	/// Set by CheckForControllers; while true, the item bar button is not shown when the bar hides.
	/// </summary>
	private bool connected;

	public gameplaySelector()
	{
		assignSlot = 1;
		counter = 3f;
		canUsePower = true;
		mobilePositionState = true;
	}

	public virtual void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		slotId = new UnityScript.Lang.Array();
		slotId.Add(0, 0, 0, 0, 0, 0);
		slotAmount = new UnityScript.Lang.Array();
		slotAmount.Add(0, 0, 0, 0, 0, 0);
		// Outside a networked session the player is found by name; in networked play it stays null
		// until getPlayer supplies it, and every power check below requires it.
		bool flag = Network.isServer || Network.isClient;
		if (!flag)
		{
			player = GameObject.Find("Player");
		}
		// Only reincarnation type 0 for the current save lets powers be used.
		reincarnationType = PlayerPrefs.GetInt("reincarnationType" + saveNum);
		mobilePowerButton.texture = slots[assignSlot - 1].texture;
	}

	/// <summary>
	/// Polls joystick names once a second forever and flips connected only on a change, so each
	/// connect or disconnect is printed once.
	/// </summary>
	public virtual IEnumerator CheckForControllers()
	{
		for (;;)
		{
			string[] controllers = Input.GetJoystickNames();
			if (!connected && controllers.Length > 0)
			{
				connected = true;
				UnityEngine.MonoBehaviour.print("Connected");
			}
			else
			{
				if (connected && controllers.Length == 0)
				{
					connected = false;
					UnityEngine.MonoBehaviour.print("Disconnected");
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public virtual void Awake()
	{
		StartCoroutine(CheckForControllers());
	}

	public virtual void Update()
	{
		// Input is handled only at a time scale of exactly 1; any other scale pins the bar at y
		// -0.1.
		if (Time.timeScale == 1f)
		{
			if (Input.touchCount > 0)
			{
				for (int i = 0; i < Input.touches.Length; i++)
				{
					// Integer division sets the touch zone: on a 1000×800 screen x must lie
					// strictly between 666 (1000/3*2) and 800 (1000/5*4) and y below 200, with the
					// touch just begun.
					if (Input.touches[i].position.x > Screen.width / 3 * 2 && Input.touches[i].position.x < Screen.width / 5 * 4 && Input.touches[i].position.y < Screen.height / 4 && Input.touches[i].phase == TouchPhase.Began && reincarnationType == 0 && canUsePower && player != null)
					{
						// The Vector2 carries the one-based slot and that slot's stored item id.
						player.BroadcastMessage("checkAssignType", new Vector2(assignSlot, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(slotId[assignSlot - 1])), SendMessageOptions.DontRequireReceiver);
					}
					// A touch ending anywhere on screen sends the release, whether or not
					// canUsePower is set.
					if (Input.touches[i].phase == TouchPhase.Ended && reincarnationType == 0 && player != null)
					{
						player.BroadcastMessage("mobilePowerButtonUp", new Vector2(assignSlot, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(slotId[assignSlot - 1])), SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			// The keyboard or first-pad power button triggers the same broadcast as the touch
			// zone.
			bool flag = Input.GetButtonDown("key1power");
			if (!flag)
			{
				flag = Input.GetButtonDown("p1power");
			}
			if (flag && reincarnationType == 0 && canUsePower && player != null)
			{
				player.BroadcastMessage("checkAssignType", new Vector2(assignSlot, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(slotId[assignSlot - 1])), SendMessageOptions.DontRequireReceiver);
			}
			// Digit keys 1 to 6 jump straight to a slot, move the selector over it and reveal the
			// bar.
			if (Input.GetKeyDown("1"))
			{
				assignSlot = 1;
				Vector3 selectorPosition = selector.transform.position;
				selectorPosition.x = slots[0].transform.position.x;
				selector.transform.position = selectorPosition;
				resetBar();
			}
			if (Input.GetKeyDown("2"))
			{
				assignSlot = 2;
				Vector3 selectorPosition = selector.transform.position;
				selectorPosition.x = slots[1].transform.position.x;
				selector.transform.position = selectorPosition;
				resetBar();
			}
			if (Input.GetKeyDown("3"))
			{
				assignSlot = 3;
				Vector3 selectorPosition = selector.transform.position;
				selectorPosition.x = slots[2].transform.position.x;
				selector.transform.position = selectorPosition;
				resetBar();
			}
			if (Input.GetKeyDown("4"))
			{
				assignSlot = 4;
				Vector3 selectorPosition = selector.transform.position;
				selectorPosition.x = slots[3].transform.position.x;
				selector.transform.position = selectorPosition;
				resetBar();
			}
			if (Input.GetKeyDown("5"))
			{
				assignSlot = 5;
				Vector3 selectorPosition = selector.transform.position;
				selectorPosition.x = slots[4].transform.position.x;
				selector.transform.position = selectorPosition;
				resetBar();
			}
			if (Input.GetKeyDown("6"))
			{
				assignSlot = 6;
				Vector3 selectorPosition = selector.transform.position;
				selectorPosition.x = slots[5].transform.position.x;
				selector.transform.position = selectorPosition;
				resetBar();
			}
			// Bumpers step one slot and stop at 1 or 6; resetBar still runs when the edge blocks
			// the step, so the press reveals the bar.
			if (Input.GetButtonDown("p1leftbumper") || Input.GetButtonDown("key1barleft"))
			{
				if (assignSlot > 1)
				{
					this.assignSlot--;
					Vector3 selectorPosition = selector.transform.position;
					selectorPosition.x = slots[assignSlot - 1].transform.position.x;
					selector.transform.position = selectorPosition;
				}
				resetBar();
			}
			if (Input.GetButtonDown("p1rightbumper") || Input.GetButtonDown("key1barright"))
			{
				if (assignSlot < 6)
				{
					this.assignSlot++;
					Vector3 selectorPosition = selector.transform.position;
					selectorPosition.x = slots[assignSlot - 1].transform.position.x;
					selector.transform.position = selectorPosition;
				}
				resetBar();
			}
		}
		else
		{
			Vector3 hiddenPosition = transform.position;
			hiddenPosition.y = -0.1f;
			transform.position = hiddenPosition;
		}
		// Example: resetBar zeroes counter; three seconds later goTime starts growing, the button
		// is shown once at goTime 0.5 (showingButton blocks repeats), and at goTime 1 the bar
		// rests at -0.1.
		counter += Time.deltaTime;
		if (counter > 3f)
		{
			this.goTime += Time.deltaTime;
			float barY = Mathf.Lerp(transform.position.y, -0.1f, goTime);
			Vector3 barPosition = transform.position;
			barPosition.y = barY;
			transform.position = barPosition;
			if (!showingButton && !(goTime < 0.5f) && !connected)
			{
				itemBarButton.SendMessage("showButton", SendMessageOptions.DontRequireReceiver);
				showingButton = true;
			}
		}
		// Keeps the mobile button's icon matching the active slot, except while its texture is
		// named button-mobile.
		if (mobilePowerButton.texture != null)
		{
			if (!(mobilePowerButton.texture.name == "button-mobile"))
			{
				mobilePowerButton.texture = slots[assignSlot - 1].texture;
			}
		}
		else
		{
			mobilePowerButton.texture = slots[assignSlot - 1].texture;
		}
	}

	public virtual void resetBar()
	{
		Vector3 barPosition = transform.position;
		barPosition.y = 0.065f;
		transform.position = barPosition;
		counter = 0;
		goTime = 0;
		showingButton = false;
	}

	/// <summary>
	/// param.x is the zero-based slot, y the item id and z the count; a count of 1 or less clears
	/// the amount label.
	/// </summary>
	public virtual void updateSlotId(Vector3 param)
	{
		slotId[(int)param.x] = param.y;
		slotAmount[(int)param.x] = param.z;
		if (param.z > 1)
		{
			amounts[(int)param.x].GetComponent<GUIText>().text = slotAmount[(int)param.x].ToString();
		}
		else
		{
			amounts[(int)param.x].GetComponent<GUIText>().text = null;
		}
	}

	/// <summary>
	/// Maps names slot1 to slot6 onto the same steps as the digit keys; other names do nothing.
	/// </summary>
	public virtual void switchAssign(string name)
	{
		if (name == "slot1")
		{
			assignSlot = 1;
			Vector3 selectorPosition = selector.transform.position;
			selectorPosition.x = slots[0].transform.position.x;
			selector.transform.position = selectorPosition;
			resetBar();
		}
		if (name == "slot2")
		{
			assignSlot = 2;
			Vector3 selectorPosition = selector.transform.position;
			selectorPosition.x = slots[1].transform.position.x;
			selector.transform.position = selectorPosition;
			resetBar();
		}
		if (name == "slot3")
		{
			assignSlot = 3;
			Vector3 selectorPosition = selector.transform.position;
			selectorPosition.x = slots[2].transform.position.x;
			selector.transform.position = selectorPosition;
			resetBar();
		}
		if (name == "slot4")
		{
			assignSlot = 4;
			Vector3 selectorPosition = selector.transform.position;
			selectorPosition.x = slots[3].transform.position.x;
			selector.transform.position = selectorPosition;
			resetBar();
		}
		if (name == "slot5")
		{
			assignSlot = 5;
			Vector3 selectorPosition = selector.transform.position;
			selectorPosition.x = slots[4].transform.position.x;
			selector.transform.position = selectorPosition;
			resetBar();
		}
		if (name == "slot6")
		{
			assignSlot = 6;
			Vector3 selectorPosition = selector.transform.position;
			selectorPosition.x = slots[5].transform.position.x;
			selector.transform.position = selectorPosition;
			resetBar();
		}
	}

	public virtual void buttonPressed()
	{
		resetBar();
	}

	/// <summary>
	/// Blocks power use for ten seconds when started as a coroutine; with overlapping runs, the
	/// first to finish re-enables power.
	/// </summary>
	public virtual IEnumerator playerIsToad()
	{
		canUsePower = false;
		yield return new WaitForSeconds(10f);
		canUsePower = true;
	}

	public virtual void dropItemBar()
	{
		mobilePositionState = false;
	}

	public virtual void recoverItemBar()
	{
		mobilePositionState = true;
	}

	/// <summary>
	/// Supplies the player for power broadcasts, which networked sessions need because Start does
	/// not look one up.
	/// </summary>
	public virtual void getPlayer(GameObject other)
	{
		player = other;
	}

	public virtual void Main()
	{
	}
}
