/*
 * Runs the options screen. At start it loads saved effect, control, tutorial and volume settings
 * from PlayerPrefs, shows them as checkbox textures and a slider, and then hides itself until
 * turnOnOptions is called. While shown, Update moves a highlight over eight items with the p1 axes
 * or key buttons. updateCheckbox flips or picks a setting, saves it and broadcasts updateEffects
 * to cam, and slider moves are saved and sent as updateVolume. Choosing the last item hides the
 * screen and broadcasts turnOnMenu to the menu object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class optionsManager : MonoBehaviour {

	public GUIText optionsTitle;
	public GUIText sunshaft;
	public GUITexture sunshaftBox;
	public GUIText bloom;
	public GUITexture bloomBox;
	public GUIText vignette;
	public GUITexture vignetteBox;
	public GUIText swipe;
	public GUITexture swipeBox;
	public GUIText button;
	public GUITexture buttonBox;
	public GUIText tutorial;
	public GUITexture tutorialBox;
	public GUIText volumeText;
	public GUITexture volumeBg;
	public GUITexture volumeSlider;
	public GUITexture back;
	public GameObject cam;
	public GUIText version;
	public Texture checkOff;
	public Texture checkOn;
	public GameObject menu;

	/// <summary>
	/// Saved flags: for sunshaft, bloom, vignette, swipe and tutorial a 0 shows checkOn, while
	/// buttonSet shows checkOn at 1.
	/// </summary>
	private int bloomSet;
	private int vignetteSet;
	private int sunshaftSet;
	private int swipeSet;
	private int buttonSet;
	private int tutorialSet;
	/// <summary>
	/// Volume is stored as the slider's local x position itself, within -0.225 to 0.225.
	/// </summary>
	private float volumeSet;

	/// <summary>
	/// Highlighted item, 1 to 8: sunshaft, bloom, vignette, swipe, button, tutorial, volume, back.
	/// </summary>
	private int controllerPos;
	/// <summary>
	/// Edge latches for the analog axes: each is cleared after one step and set again only when the
	/// axis leaves that direction, so holding a stick moves just one item.
	/// </summary>
	private bool canMoveDown;
	private bool canMoveUp;
	private bool canMoveLeft;
	private bool canMoveRight;
	/// <summary>
	/// Gates all input in Update; turnOffOptions clears it and turnOnOptions sets it.
	/// </summary>
	private bool usingOptions;
	/// <summary>
	/// Last volume written, so a save and broadcast happen only on change.
	/// </summary>
	private float lastVolumePos;
	private float volumePos;

	private bool canShadow;

	public optionsManager() {
		controllerPos = 1;
		canMoveDown = true;
		canMoveUp = true;
		canMoveLeft = true;
		canMoveRight = true;
		usingOptions = true;
		canShadow = true;
	}

	public virtual void Start() {
		// GetInt returns 0 for a missing key, so a fresh install takes this branch and writes 1 to
		// every listed key; tutorialSet is not written, so it reads as 0 and shows checked.
		if (PlayerPrefs.GetInt("firstTimeLoaded") == 0) {
			PlayerPrefs.SetInt("dofSet", 1);
			PlayerPrefs.SetInt("bloomSet", 1);
			PlayerPrefs.SetInt("sunshaftSet", 1);
			PlayerPrefs.SetInt("contrastSet", 1);
			PlayerPrefs.SetInt("vignetteSet", 1);
			PlayerPrefs.SetInt("grainSet", 1);
			PlayerPrefs.SetInt("swipeSet", 1);
			PlayerPrefs.SetInt("buttonSet", 1);
			canShadow = false;
		} else {
			// These three keys have no item on this screen and are forced to 1 on every later
			// start.
			PlayerPrefs.SetInt("grainSet", 1);
			PlayerPrefs.SetInt("dofSet", 1);
			PlayerPrefs.SetInt("contrastSet", 1);
		}
		bloomSet = PlayerPrefs.GetInt("bloomSet");
		sunshaftSet = PlayerPrefs.GetInt("sunshaftSet");
		vignetteSet = PlayerPrefs.GetInt("vignetteSet");
		tutorialSet = PlayerPrefs.GetInt("tutorialSet");
		swipeSet = PlayerPrefs.GetInt("swipeSet");
		buttonSet = PlayerPrefs.GetInt("buttonSet");
		// Only a stored value of exactly 1 keeps the saved volume; 0 or any other value resets it
		// to 0.225, the right end of the slider.
		if (PlayerPrefs.GetInt("firstTimeLoaded") == 1) {
			volumeSet = PlayerPrefs.GetFloat("volumeSet");
		} else {
			PlayerPrefs.SetFloat("volumeSet", 0.225f);
			volumeSet = PlayerPrefs.GetFloat("volumeSet");
		}
		Vector3 sliderPos = volumeSlider.transform.localPosition;
		sliderPos.x = volumeSet;
		volumeSlider.transform.localPosition = sliderPos;
		// Seeding lastVolumePos with the loaded value stops the first Update from saving and
		// broadcasting an unchanged volume.
		lastVolumePos = volumeSlider.transform.localPosition.x;
		initialOptionsUpdate();
		// Textures are set before hiding, so they already show the saved state when the screen is
		// later turned on.
		turnOffOptions();
	}

	public virtual void Update() {
		if (usingOptions) {
			// A positive vertical axis moves down the list, raising controllerPos; the bounds stop
			// at 1 and 8 without wrapping.
			if (Input.GetAxis("p1vertical") > 0 && canMoveDown) {
				canMoveDown = false;
				if (controllerPos < 8) {
					controllerPos++;
					updatePos();
				}
			}
			if (!(Input.GetAxis("p1vertical") > 0)) {
				canMoveDown = true;
			}
			if (Input.GetAxis("p1vertical") < 0 && canMoveUp) {
				canMoveUp = false;
				if (controllerPos > 1) {
					controllerPos--;
					updatePos();
				}
			}
			if (!(Input.GetAxis("p1vertical") < 0)) {
				canMoveUp = true;
			}
			// Keyboard buttons step once per press through GetButtonDown, so they need no latch.
			if (Input.GetButtonDown("key1down") && controllerPos < 8) {
				controllerPos++;
				updatePos();
			}
			if (Input.GetButtonDown("key1jump") && controllerPos > 1) {
				controllerPos--;
				updatePos();
			}
			// Acts on release rather than press; positions 7 and 8 change no checkbox but still
			// trigger the updateEffects broadcast inside updateCheckbox.
			if (Input.GetButtonUp("p1jump") || Input.GetButtonUp("key1skill")) {
				if (controllerPos >= 1 && controllerPos <= 8) {
					updateCheckbox(controllerPos);
				}
				if (controllerPos == 8) {
					StartCoroutine(backToMenu());
				}
			}
			// Left and right step the slider by 0.045 only while the volume item is highlighted;
			// ten steps span the full range from 0.225 to -0.225.
			if (Input.GetButtonDown("key1left") && controllerPos == 7) {
				Vector3 sliderPos = volumeSlider.transform.localPosition;
				sliderPos.x -= 0.045f;
				volumeSlider.transform.localPosition = sliderPos;
			}
			if (Input.GetButtonDown("key1right") && controllerPos == 7) {
				Vector3 sliderPos = volumeSlider.transform.localPosition;
				sliderPos.x += 0.045f;
				volumeSlider.transform.localPosition = sliderPos;
			}
			if (Input.GetAxis("p1horizontal") < 0 && canMoveLeft) {
				canMoveLeft = false;
				if (controllerPos == 7) {
					Vector3 sliderPos = volumeSlider.transform.localPosition;
					sliderPos.x -= 0.045f;
					volumeSlider.transform.localPosition = sliderPos;
				}
			}
			if (!(Input.GetAxis("p1horizontal") < 0)) {
				canMoveLeft = true;
			}
			if (Input.GetAxis("p1horizontal") > 0 && canMoveRight) {
				canMoveRight = false;
				if (controllerPos == 7) {
					Vector3 sliderPos = volumeSlider.transform.localPosition;
					sliderPos.x += 0.045f;
					volumeSlider.transform.localPosition = sliderPos;
				}
			}
			if (!(Input.GetAxis("p1horizontal") > 0)) {
				canMoveRight = true;
			}
			// Clamping runs after every move in the same frame, so the value saved below stays
			// within -0.225 to 0.225; for example, 0.225 plus one step gives 0.27, which is pulled
			// back to 0.225, and since that matches lastVolumePos nothing is saved.
			if (volumeSlider.transform.localPosition.x > 0.225f) {
				Vector3 sliderPos = volumeSlider.transform.localPosition;
				sliderPos.x = 0.225f;
				volumeSlider.transform.localPosition = sliderPos;
			}
			if (volumeSlider.transform.localPosition.x < -0.225f) {
				Vector3 sliderPos = volumeSlider.transform.localPosition;
				sliderPos.x = -0.225f;
				volumeSlider.transform.localPosition = sliderPos;
			}
			volumePos = volumeSlider.transform.localPosition.x;
			// Exact float compare: any change, however small, is written to volumeSet and
			// broadcast as updateVolume with the raw position to cam and its children.
			if (volumePos != lastVolumePos) {
				PlayerPrefs.SetFloat("volumeSet", volumePos);
				lastVolumePos = volumePos;
				cam.BroadcastMessage("updateVolume", volumePos, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Mirrors the saved flags onto the checkbox textures without changing or saving them; button
	/// uses the reverse mapping, where 1 shows checkOn.
	/// </summary>
	public virtual void initialOptionsUpdate() {
		if (sunshaftSet == 0) {
			sunshaftBox.texture = checkOn;
		} else {
			sunshaftBox.texture = checkOff;
		}
		if (bloomSet == 0) {
			bloomBox.texture = checkOn;
		} else {
			bloomBox.texture = checkOff;
		}
		if (vignetteSet == 0) {
			vignetteBox.texture = checkOn;
		} else {
			vignetteBox.texture = checkOff;
		}
		if (swipeSet == 0) {
			swipeBox.texture = checkOn;
		} else {
			swipeBox.texture = checkOff;
		}
		if (buttonSet == 0) {
			buttonBox.texture = checkOff;
		} else {
			buttonBox.texture = checkOn;
		}
		if (tutorialSet == 0) {
			tutorialBox.texture = checkOn;
		} else {
			tutorialBox.texture = checkOff;
		}
	}

	/// <summary>
	/// Coroutine; the menu is turned on only after the short wait and after this screen has stopped
	/// taking input.
	/// </summary>
	public virtual IEnumerator backToMenu() {
		yield return new WaitForSeconds(0.05f);
		turnOffOptions();
		menu.BroadcastMessage("turnOnMenu", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Resets the highlight to item 1 and paints every item in its plain shade; updatePos is not
	/// called here, so no item is tinted blue until the cursor moves.
	/// </summary>
	public virtual void turnOnOptions() {
		usingOptions = true;
		controllerPos = 1;
		sunshaft.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		sunshaftBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		bloom.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		bloomBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		vignette.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		vignetteBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		swipe.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		swipeBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		button.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		buttonBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		tutorial.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		tutorialBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		volumeText.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		volumeBg.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		volumeSlider.GetComponent<GUITexture>().color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
		back.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		GetComponent<GUITexture>().enabled = true;
		optionsTitle.GetComponent<GUIText>().enabled = true;
		sunshaft.enabled = true;
		sunshaftBox.enabled = true;
		bloom.enabled = true;
		bloomBox.enabled = true;
		vignette.enabled = true;
		vignetteBox.enabled = true;
		swipe.enabled = true;
		swipeBox.enabled = true;
		button.enabled = true;
		buttonBox.enabled = true;
		tutorial.enabled = true;
		tutorialBox.enabled = true;
		volumeText.enabled = true;
		volumeBg.enabled = true;
		volumeSlider.enabled = true;
		version.enabled = true;
		back.enabled = true;
	}

	/// <summary>
	/// Hides every element and stops input handling; saved values and checkbox textures are kept
	/// for the next turnOnOptions.
	/// </summary>
	public virtual void turnOffOptions() {
		usingOptions = false;
		controllerPos = 1;
		GetComponent<GUITexture>().enabled = false;
		optionsTitle.GetComponent<GUIText>().enabled = false;
		sunshaft.enabled = false;
		sunshaftBox.enabled = false;
		bloom.enabled = false;
		bloomBox.enabled = false;
		vignette.enabled = false;
		vignetteBox.enabled = false;
		swipe.enabled = false;
		swipeBox.enabled = false;
		button.enabled = false;
		buttonBox.enabled = false;
		tutorial.enabled = false;
		tutorialBox.enabled = false;
		volumeText.enabled = false;
		volumeBg.enabled = false;
		volumeSlider.enabled = false;
		version.enabled = false;
		back.enabled = false;
	}

	/// <summary>
	/// Paints all items plain first, then tints only the item at controllerPos blue; volume tints
	/// its label, bar and slider, and back only its texture. A value outside 1 to 8 leaves
	/// everything plain.
	/// </summary>
	public virtual void updatePos() {
		sunshaft.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		sunshaftBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		bloom.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		bloomBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		vignette.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		vignetteBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		swipe.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		swipeBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		button.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		buttonBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		tutorial.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		tutorialBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		volumeText.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
		volumeBg.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		volumeSlider.GetComponent<GUITexture>().color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
		back.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		if (controllerPos == 1) {
			sunshaft.GetComponent<GUIText>().color = new Vector4(0f, 0.5f, 1f, 1f);
			sunshaftBox.GetComponent<GUITexture>().color = new Vector4(0f, 0.25f, 1f, 0.5f);
		}
		if (controllerPos == 2) {
			bloom.GetComponent<GUIText>().color = new Vector4(0f, 0.5f, 1f, 1f);
			bloomBox.GetComponent<GUITexture>().color = new Vector4(0f, 0.25f, 1f, 0.5f);
		}
		if (controllerPos == 3) {
			vignette.GetComponent<GUIText>().color = new Vector4(0f, 0.5f, 1f, 1f);
			vignetteBox.GetComponent<GUITexture>().color = new Vector4(0f, 0.25f, 1f, 0.5f);
		}
		if (controllerPos == 4) {
			swipe.GetComponent<GUIText>().color = new Vector4(0f, 0.5f, 1f, 1f);
			swipeBox.GetComponent<GUITexture>().color = new Vector4(0f, 0.25f, 1f, 0.5f);
		}
		if (controllerPos == 5) {
			button.GetComponent<GUIText>().color = new Vector4(0f, 0.5f, 1f, 1f);
			buttonBox.GetComponent<GUITexture>().color = new Vector4(0f, 0.25f, 1f, 0.5f);
		}
		if (controllerPos == 6) {
			tutorial.GetComponent<GUIText>().color = new Vector4(0f, 0.5f, 1f, 1f);
			tutorialBox.GetComponent<GUITexture>().color = new Vector4(0f, 0.25f, 1f, 0.5f);
		}
		if (controllerPos == 7) {
			volumeText.GetComponent<GUIText>().color = new Vector4(0f, 0.5f, 1f, 1f);
			volumeBg.GetComponent<GUITexture>().color = new Vector4(0f, 0.25f, 1f, 0.5f);
			volumeSlider.GetComponent<GUITexture>().color = new Vector4(0f, 0.125f, 0.25f, 0.5f);
		}
		if (controllerPos == 8) {
			back.GetComponent<GUITexture>().color = new Vector4(0f, 0.25f, 1f, 0.5f);
		}
	}

	/// <summary>
	/// Positions 1, 2, 3 and 6 flip their flag and texture. Positions 4 and 5 work as a pair of
	/// radio choices: 4 sets swipe and button to 0, and 5 sets both to 1, so after either choice
	/// exactly one of the two shows checked.
	/// </summary>
	public virtual void updateCheckbox(int pos) {
		if (pos == 1) {
			if (sunshaftSet == 0) {
				sunshaftSet = 1;
				sunshaftBox.texture = checkOff;
			} else {
				sunshaftSet = 0;
				sunshaftBox.texture = checkOn;
			}
			PlayerPrefs.SetInt("sunshaftSet", sunshaftSet);
		}
		if (pos == 2) {
			if (bloomSet == 0) {
				bloomSet = 1;
				bloomBox.texture = checkOff;
			} else {
				bloomSet = 0;
				bloomBox.texture = checkOn;
			}
			PlayerPrefs.SetInt("bloomSet", bloomSet);
		}
		if (pos == 3) {
			if (vignetteSet == 0) {
				vignetteSet = 1;
				vignetteBox.texture = checkOff;
			} else {
				vignetteSet = 0;
				vignetteBox.texture = checkOn;
			}
			PlayerPrefs.SetInt("vignetteSet", vignetteSet);
		}
		if (pos == 4) {
			swipeSet = 0;
			swipeBox.texture = checkOn;
			buttonSet = 0;
			buttonBox.texture = checkOff;
			PlayerPrefs.SetInt("swipeSet", swipeSet);
			PlayerPrefs.SetInt("buttonSet", buttonSet);
		}
		if (pos == 5) {
			swipeSet = 1;
			swipeBox.texture = checkOff;
			buttonSet = 1;
			buttonBox.texture = checkOn;
			PlayerPrefs.SetInt("swipeSet", swipeSet);
			PlayerPrefs.SetInt("buttonSet", buttonSet);
		}
		if (pos == 6) {
			if (tutorialSet == 0) {
				tutorialSet = 1;
				tutorialBox.texture = checkOff;
			} else {
				tutorialSet = 0;
				tutorialBox.texture = checkOn;
			}
			PlayerPrefs.SetInt("tutorialSet", tutorialSet);
		}
		// Sent for every position, including 7 and 8, so components under cam with updateEffects
		// can react after each confirm.
		cam.BroadcastMessage("updateEffects", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Main() {
	}
}
