/*
 * Pauses and resumes play, and drives a two-entry pause menu from the keyboard, gamepad buttons or
 * an analog stick. Update reads input each frame and sends pause toggles through doPause. Pausing
 * stops Time.timeScale, copies the slot's live position keys into its save keys in one game mode,
 * asks the terrain generators to save, shows the overlay and locks the inventory. resumeGame and
 * the unpause branch undo this. controllerPos picks the highlighted entry (0 resume, 1 main menu),
 * and pauseOn/pauseOff let other objects gate all of it through canUse.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class pauseManager : MonoBehaviour
{
	public GUITexture resume;

	public GUITexture menu;

	public GUITexture quit;

	public GUITexture darken;

	private bool paused;

	private bool canMoveDown;

	private bool canMoveUp;

	/// <summary>
	/// Menu selection, kept in 0..1 by every branch that changes it. It is not reset on pause, so
	/// the last choice stays selected.
	/// </summary>
	private int controllerPos;

	private bool canUse;

	private int saveNum;

	private bool usingPause;

	/// <summary>
	/// Both stick latches start armed, so the first stick push after pausing moves the selection.
	/// </summary>
	public pauseManager()
	{
		canMoveDown = true;
		canMoveUp = true;
	}

	public virtual void Start()
	{
		// Slot number appended to per-slot PlayerPrefs keys by Boo string addition; with slot 2
		// the mode key is "gameMode2".
		saveNum = PlayerPrefs.GetInt("saveNum");
		resume.enabled = false;
		menu.enabled = false;
		quit.enabled = false;
		darken.enabled = false;
		canUse = true;
	}

	public virtual void Update()
	{
		if (canUse)
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("p") || Input.GetKeyDown("escape"))
			{
				doPause();
			}
			// The gamepad path refreshes the highlight before toggling; keyboard pauses keep
			// whatever colours were last set.
			if (Input.GetButtonDown("p1start"))
			{
				updateButtons();
				doPause();
			}
			if (paused)
			{
				if (Input.GetButtonDown("key1jump"))
				{
					if (controllerPos > 0)
					{
						controllerPos--;
					}
					updateButtons();
				}
				if (Input.GetButtonDown("key1down"))
				{
					if (controllerPos < 1)
					{
						controllerPos++;
					}
					updateButtons();
				}
				// The stick is edge-triggered. A push above 0 steps down once and clears
				// canMoveDown, which re-arms only when the axis returns to 0 or below, so holding
				// the stick moves one entry rather than one per frame.
				if (!(Input.GetAxis("p1vertical") <= 0) && canMoveDown)
				{
					canMoveDown = false;
					if (controllerPos < 1)
					{
						controllerPos++;
					}
					updateButtons();
				}
				if (!(Input.GetAxis("p1vertical") > 0))
				{
					canMoveDown = true;
				}
				if (!(Input.GetAxis("p1vertical") >= 0) && canMoveUp)
				{
					canMoveUp = false;
					if (controllerPos > 0)
					{
						controllerPos--;
					}
					updateButtons();
				}
				if (!(Input.GetAxis("p1vertical") < 0))
				{
					canMoveUp = true;
				}
				// Confirm acts on the highlighted entry: 0 resumes, 1 loads the main menu.
				if (Input.GetButtonDown("key1skill") || Input.GetButtonDown("p1jump") || Input.GetKeyDown(KeyCode.Return))
				{
					if (controllerPos == 0)
					{
						resumeGame();
					}
					if (controllerPos == 1)
					{
						loadMenu();
					}
				}
				if (Input.GetButtonDown("p1power"))
				{
					resumeGame();
				}
			}
		}
	}

	public virtual void doPause()
	{
		int num;
		if (!paused)
		{
			// Pausing is refused while canUse is off or a pause is already active. The unpause
			// branch has no such check, so another caller can still unpause.
			if (usingPause || !canUse)
			{
				return;
			}
			// A timescale of 0 halts time-scaled motion and WaitForSeconds coroutines until 1 is
			// restored.
			Time.timeScale = 0f;
			num = PlayerPrefs.GetInt(RuntimeServices.op_Addition("gameMode", saveNum));
			// The live position is copied into the save keys only in game mode 1; with saveNum 1,
			// playerX1 is copied to saveX1.
			if (num == 1)
			{
				PlayerPrefs.SetFloat(RuntimeServices.op_Addition("saveX", saveNum), PlayerPrefs.GetFloat(RuntimeServices.op_Addition("playerX", saveNum)));
				PlayerPrefs.SetFloat(RuntimeServices.op_Addition("saveY", saveNum), PlayerPrefs.GetFloat(RuntimeServices.op_Addition("playerY", saveNum)));
				PlayerPrefs.SetInt(RuntimeServices.op_Addition("saveBlock", saveNum), PlayerPrefs.GetInt(RuntimeServices.op_Addition("playerBlock", saveNum)));
			}
			GameObject gameObject = GameObject.Find("Generators");
			if (gameObject != null)
			{
				gameObject.BroadcastMessage("saveTerrainData", true, SendMessageOptions.DontRequireReceiver);
			}
			usingPause = true;
			paused = true;
			turnOn();
			transform.parent.BroadcastMessage("lockInventory", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			Time.timeScale = 1f;
			usingPause = false;
			paused = false;
			turnOff();
			transform.parent.BroadcastMessage("unlockInventory", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void turnOn()
	{
		// The quit texture is left hidden here, although turnOff also disables it.
		resume.enabled = true;
		menu.enabled = true;
		darken.enabled = true;
	}

	public virtual void turnOff()
	{
		resume.enabled = false;
		menu.enabled = false;
		quit.enabled = false;
		darken.enabled = false;
	}

	public virtual void updateButtons()
	{
		// The highlighted entry gets grey 0.5 and the others get 0.25. Any position other than 0
		// or 1 leaves the colours unchanged.
		if (controllerPos == 0)
		{
			resume.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			menu.color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
			quit.color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
		}
		if (controllerPos == 1)
		{
			resume.color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
			menu.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			quit.color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
		}
	}

	public virtual void resumeGame()
	{
		Time.timeScale = 1f;
		usingPause = false;
		paused = false;
		turnOff();
		transform.parent.BroadcastMessage("unlockInventory", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void loadMenu()
	{
		Application.LoadLevel("mainMenu");
	}

	public virtual void quitGame()
	{
		Application.Quit();
	}

	public virtual void pauseOn()
	{
		canUse = true;
	}

	/// <summary>
	/// With canUse false, Update ignores all input and doPause will not pause.
	/// </summary>
	public virtual void pauseOff()
	{
		canUse = false;
	}
}
