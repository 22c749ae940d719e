/*
 * Runs a dialogue box. startDialogue splits the given lines into pages, fades the box in and shows
 * the first page through proceed, which types each page with typeText. While canControl is set, a
 * jump or down button, a firm downward stick or dpad push, or a middle-screen touch either
 * completes the page being typed or moves to the next one. Past the last page the box fades out,
 * the player and the object from finishedObject are notified, the item bar returns and
 * savePosition runs.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class dialogueManager : MonoBehaviour
{
	
	public  GUIText dialogueText;
	public GUITexture downArrow;
	public GUITexture okButton;
	public  AudioClip dialogueSound;
	public GameObject itemBar;
	/// <summary>
	/// Holds the pages of the current dialogue, each up to six lines joined by newlines; null
	/// between dialogues.
	/// </summary>
	private UnityScript.Lang.Array dialogueArray;
    /// <summary>
    /// One-based number of the page shown, so the current page is dialogueArray[step - 1]; it is 0
    /// before the first page.
    /// </summary>
    private int step;
	private bool isTyping;
	private bool fadeIn;
	private bool fadeOut;
	private bool isTalking;
	private GameObject finishedTarget;
	private float arrowCounter;
	/// <summary>
	/// Set by a touch and cleared only when no finger is down, so one touch advances at most once.
	/// </summary>
	private bool mobilePressed;
	/// <summary>
	/// Set when an axis passes 0.75 and cleared once all three axes return to 0 or below, so
	/// holding the stick advances only one page.
	/// </summary>
	private bool controllerDown;
	/// <summary>
	/// Stays off until startDialogue has shown its first page and goes off again when the dialogue
	/// ends, so input is ignored outside a dialogue.
	/// </summary>
	private bool canControl;
	private int saveNum;
	private GameObject tutBox;
	
	public virtual void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		downArrow.enabled = false;
		okButton.enabled = false;
		// The box and text start fully transparent, with the arrow and OK button hidden.
		Color boxColor = GetComponent<GUITexture>().color;
		boxColor.a = 0;
		GetComponent<GUITexture>().color = boxColor;
		Color textColor = dialogueText.color;
		textColor.a = 0;
		dialogueText.color = textColor;
		tutBox = GameObject.Find("tutorialBox");
	}

	public virtual void Update()
	{
		if (canControl == true)
		{
			if (Input.GetButtonDown("key1down") || Input.GetButtonDown("p1jump") || Input.GetKeyDown(KeyCode.Joystick1Button6))
			{
				if (isTalking)
				{
					downArrow.enabled = false;
					okButton.enabled = false;
					if (!isTyping)
					{
						proceed(true);
					}
					else
					{
						// A press during typing stops the running coroutines, the typing one among
						// them, and shows the whole current page instead of advancing.
						StopAllCoroutines();
						isTyping = false;
						dialogueText.text = dialogueArray[step - 1].ToString();
					}
				}
			}
			if (Input.GetAxis("p1vertical") > 0.75f || Input.GetAxis("win-dpad-vert") > 0.75f || Input.GetAxis("lin-dpad-vert") > 0.75f)
			{
				if (isTalking && !controllerDown)
				{
					controllerDown = true;
					downArrow.enabled = false;
					okButton.enabled = false;
					if (!isTyping)
					{
						proceed(true);
					}
					else
					{
						StopAllCoroutines();
						isTyping = false;
						dialogueText.text = dialogueArray[step - 1].ToString();
					}
				}
			}
			if (Input.GetAxis("p1vertical") <= 0 && Input.GetAxis("win-dpad-vert") <= 0 && Input.GetAxis("lin-dpad-vert") <= 0)
			{
				controllerDown = false;
			}

		}
		if (canControl)
		{
			if (Input.touchCount > 0)
			{
				if (!mobilePressed)
				{
					int i = default(int);
					Touch[] touches = Input.touches;
					for (int touchTotal = touches.Length; i < touchTotal; i++)
					{
						Vector2 touchPosition = touches[i].position;
						// Only touches in the middle half of the screen count: on an 800 pixel
						// wide screen, x must be between 200 and 600.
						if (touchPosition.x > Screen.width / 4)
						{
							if (touches[i].position.x < Screen.width / 4 * 3)
							{
								if (isTalking)
								{
									mobilePressed = true;
									downArrow.enabled = false;
									okButton.enabled = false;
									if (!isTyping)
									{
										proceed(true);
									}
									else
									{
										StopAllCoroutines();
										isTyping = false;
										dialogueText.text = dialogueArray[step - 1].ToString();
									}
								}
							}
						}
					}
				}
			}
			else
			{
				mobilePressed = false;
			}
		}
		// Fade in raises the box alpha by one per second up to 0.5, with the text alpha kept at
		// twice that, so both finish together at 0.5 and 1.
		if (fadeIn == true)
		{
			if (!(GetComponent<GUITexture>().color.a > 0.5f))
			{
				Color boxColor = GetComponent<GUITexture>().color;
				boxColor.a = GetComponent<GUITexture>().color.a + Time.deltaTime;
				GetComponent<GUITexture>().color = boxColor;
				Color textColor = dialogueText.color;
				textColor.a = GetComponent<GUITexture>().color.a * 2;
				dialogueText.color = textColor;
				if (!(GetComponent<GUITexture>().color.a < 0.5f))
				{
					Color fullBoxColor = GetComponent<GUITexture>().color;
					fullBoxColor.a = 0.5f;
					GetComponent<GUITexture>().color = fullBoxColor;
					Color fullTextColor = dialogueText.color;
					fullTextColor.a = 1f;
					dialogueText.color = fullTextColor;
					fadeIn = false;
				}
			}
		}
		// Fade out mirrors the fade in down to 0, then snaps both alphas to exactly 0.
		if (fadeOut == true)
		{
			if (!(GetComponent<GUITexture>().color.a < 0))
			{
				Color boxColor = GetComponent<GUITexture>().color;
				boxColor.a = GetComponent<GUITexture>().color.a - Time.deltaTime;
				GetComponent<GUITexture>().color = boxColor;
				Color textColor = dialogueText.color;
				textColor.a = GetComponent<GUITexture>().color.a * 2;
				dialogueText.color = textColor;
				if (!(GetComponent<GUITexture>().color.a > 0))
				{
					Color clearBoxColor = GetComponent<GUITexture>().color;
					clearBoxColor.a = 0;
					GetComponent<GUITexture>().color = clearBoxColor;
					Color clearTextColor = dialogueText.color;
					clearTextColor.a = 0;
					dialogueText.color = clearTextColor;
					fadeOut = false;
				}
			}
		}
		// Once a page is fully typed, the down arrow blinks every 0.2 seconds while more pages
		// remain; on the last page the OK button shows instead.
		if (isTalking == true)
		{
			if (!isTyping)
			{
				arrowCounter += Time.deltaTime;
				if (arrowCounter > 0.2f)
				{
					if (step < dialogueArray.length)
					{
						okButton.enabled = false;
						if (downArrow.enabled == false)
						{
							downArrow.enabled = true;
						}
						else
						{
							downArrow.enabled = false;
						}
					}
					else
					{
						downArrow.enabled = false;
						okButton.enabled = true;
					}
					arrowCounter = 0;
				}
			}
		}
	}

	/// <summary>
	/// A true state moves to the next page, and a false one ends the dialogue at once. Either
	/// ending resets paging, starts the fade out and notifies the object tagged Player, or the one
	/// tagged invisible if none is.
	/// </summary>
	public virtual void proceed(bool state)
	{
		GameObject player;
		if (state)
		{
			step++;
			// step may exceed the page count by one; that press past the last page ends the
			// dialogue.
			if (step <= dialogueArray.length)
			{
				isTyping = true;
				StartCoroutine(typeText(dialogueArray[step - 1].ToString()));
			}
			else
			{
				canControl = false;
				dialogueText.text = null;
				dialogueArray = null;
				step = 0;
				isTyping = false;
				isTalking = false;
				fadeOut = true;
				fadeIn = false;
				player = GameObject.FindGameObjectWithTag("Player");
				if (player == null)
				{
					player = GameObject.FindGameObjectWithTag("invisible");
				}
				player.SendMessage("stoppedTalking", SendMessageOptions.DontRequireReceiver);
				// A normal ending sends stoppedTalking to the stored finishing object; the early
				// ending below sends cutShort instead.
				if (finishedTarget != null)
				{
					finishedTarget.SendMessage("stoppedTalking", SendMessageOptions.DontRequireReceiver);
				}
				itemBar.BroadcastMessage("recoverItemBar", SendMessageOptions.DontRequireReceiver);
				savePosition();
			}
		}
		else
		{
			canControl = false;
			dialogueText.text = null;
			dialogueArray = null;
			step = 0;
			isTyping = false;
			isTalking = false;
			fadeOut = true;
			fadeIn = false;
			player = GameObject.FindGameObjectWithTag("Player");
			if (player == null)
			{
				player = GameObject.FindGameObjectWithTag("invisible");
			}
			player.SendMessage("stoppedTalking", SendMessageOptions.DontRequireReceiver);
			if (finishedTarget != null)
			{
				finishedTarget.SendMessage("cutShort", SendMessageOptions.DontRequireReceiver);
			}
			itemBar.BroadcastMessage("recoverItemBar", SendMessageOptions.DontRequireReceiver);
			savePosition();
		}
	}

	public virtual  void savePosition()
	{
		// This runs only when the slot's gameMode is 1. It copies the slot's last player position
		// and block to its save keys, so slot 2 copies playerX2 to saveX2, then tells the GUI and
		// the terrain generators to save.
		int gameMode = PlayerPrefs.GetInt("gameMode" + saveNum);
		if (gameMode == 1)
		{
			PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
			PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
			PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
			GameObject gui = GameObject.Find("GUI");
			gui.BroadcastMessage("savedGameFade", SendMessageOptions.DontRequireReceiver);
			GameObject gens = GameObject.Find("Generators");
			gens.BroadcastMessage("saveTerrainData", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Coroutine started with StartCoroutine. It hides the tutorial box, drops the item bar, builds
	/// the pages, waits 0.5 seconds for the fade and then types the first page.
	/// </summary>
	public virtual IEnumerator startDialogue(string[] textBlock)
	{
		if (tutBox != null)
		{
			tutBox.SendMessage("forceOff", SendMessageOptions.DontRequireReceiver);
		}
		itemBar.BroadcastMessage("dropItemBar", SendMessageOptions.DontRequireReceiver);
		fadeIn = true;
		fadeOut = false;
		isTalking = true;
		isTyping = true;
		string fullText = null;
		int counter = 0;
		dialogueArray = new UnityScript.Lang.Array();
		int i = default(int);
		while (i < textBlock.Length)
		{
			counter++;
			if (fullText != null)
			{
				fullText += "\n" + textBlock[i].ToString();
			}
			else
			{
				fullText = textBlock[i].ToString();
			}
			// Every sixth line closes a page: 8 lines give a page of 6 and a page of 2.
			if (counter == 6)
			{
				counter = 0;
				dialogueArray.Add(fullText);
				fullText = null;
			}
			i++;
		}
		dialogueArray.Add(fullText);
		// When the line count is a multiple of six or zero, the last entry added is null and is
		// dropped. With zero lines no page remains, and the first proceed call ends the dialogue
		// at once.
		if (RuntimeServices.EqualityOperator(dialogueArray[dialogueArray.length - 1], string.Empty) || RuntimeServices.EqualityOperator(dialogueArray[dialogueArray.length - 1], null))
		{
			dialogueArray.RemoveAt(dialogueArray.length - 1);
		}
		yield return new WaitForSeconds(0.5f);
		proceed(true);
		canControl = true;
	}

	/// <summary>
	/// Adds one character of txt every 0.2 seconds and plays dialogueSound for each. Clearing
	/// isTyping at the end makes the next press advance rather than skip.
	/// </summary>
	public virtual IEnumerator typeText(string txt)
	{
		char[] letters = txt.ToCharArray();
		int index = 0;
		// Each page is typed into an empty text, letter by letter.
		dialogueText.text = null;
		while (index < letters.Length)
		{
			char letter = letters[index];
			dialogueText.text += letter.ToString();
			GetComponent<AudioSource>().PlayOneShot(dialogueSound);
			yield return new WaitForSeconds(0.2f);
			index++;
		}
		isTyping = false;
	}

	/// <summary>
	/// proceed never clears this, so the object also receives the endings of later dialogues until
	/// it is replaced.
	/// </summary>
	public virtual void finishedObject(GameObject other)
	{
		finishedTarget = other;
	}
}
