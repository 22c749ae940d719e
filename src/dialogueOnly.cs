/*
 * Runs an NPC conversation for one save slot. Start reads the saved quest number and stage to
 * decide whether the first conversation is still available. While a tagged player is inside the
 * trigger, Update starts talking on an "up" input or a centre-screen touch, and keeps the sprite
 * facing that player. setupDialogue picks the first or the post dialogue from a per-slot
 * PlayerPrefs flag, records quest progress, and sends the lines to the "dialogueBox" object.
 * stoppedTalking then hands out the reward item or message and can lock further talking.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class dialogueOnly : MonoBehaviour
{
	public int questId;
	public int questStage;
	public string itemString;
	public string[] dialogue;
	public GameObject itemAfterTalking;
	public string messageAfterTalking;
	
	public bool isInQuestline = true;
	
	public bool getOnlyOnce;
	public bool talkOnlyOnce;
	public string[] postDialogue;
	public AudioClip itemSound;
	public GameObject itemParticle;
	
	bool playerHere;
	bool isTalking;
	bool isCompleted;
	GameObject target;
	float origX;
	int state;
	bool canTalk = true;
	bool mobilePressed;
	int saveNum;

	public virtual void Start ()
	{
		saveNum = PlayerPrefs.GetInt ("saveNum");
		
		origX = transform.localScale.x;
		// In a questline, talking is disabled when questId or questStage is 0, or when the save
		// has moved past this stage. For example, with questId 3 and questStage 2, a saved number
		// of 3 with stage 3 disables it, but saved stage 2 does not.
		if (isInQuestline) {
			if (questId != 0) {
				if (questStage != 0) {
					int num = PlayerPrefs.GetInt ("questNum" + saveNum);
					int stage = PlayerPrefs.GetInt ("questStage" + saveNum);
					if (num >= questId && stage > questStage) {
						itemAfterTalking = null;
						canTalk = false;
					}
				} else {
					itemAfterTalking = null;
					canTalk = false;
				}
			} else {
				itemAfterTalking = null;
				canTalk = false;
			}
		}
	}

	public virtual void Update ()
	{
		// Any of these inputs counts as "up": the button, an analog stick or d-pad pushed past
		// 0.75, or joystick button 6.
		if (Input.GetButtonDown ("key1down") || Input.GetAxis ("p1vertical") > 0.75f || Input.GetAxis ("win-dpad-vert") > 0.75f || Input.GetAxis ("lin-dpad-vert") > 0.75f || Input.GetKeyDown (KeyCode.Joystick1Button6)) {
			if (playerHere && !(isTalking)) {
				setupDialogue ();
			}
		}
		
		// Only touches in the middle third of the screen width count. At a width of 900, that is x
		// strictly between 300 and 600. mobilePressed latches until every finger lifts, so a held
		// touch cannot restart the dialogue.
		if (Input.touchCount > 0) {
			if (!mobilePressed) {
				int i = 0;
				Touch[] touches = Input.touches;
				for (; i < touches.Length; i++) {
					if (!(touches [i].position.x <= Screen.width / 3)) {
						if (!(touches [i].position.x >= Screen.width / 3 * 2)) {
							if (playerHere && !(isTalking)) {
								mobilePressed = true;
								setupDialogue ();
							}
						}
					}
				}
			}
		} else {
			mobilePressed = false;
		}
		
		// Negating the original X scale mirrors the sprite toward the target. target is never
		// cleared on exit, so the NPC keeps facing the last player who entered.
		if (target != null) {
			Vector3 pos = target.transform.position;
			
			if (!(pos.x >= transform.position.x)) {
				float leftScaleX = -origX;
				Vector3 leftScale = transform.localScale;
				float newLeftX = leftScaleX;
				leftScale.x = newLeftX;
				transform.localScale = leftScale;
			} else {
				float rightScaleX = origX;
				Vector3 rightScale = transform.localScale;
				float newRightX = rightScaleX;
				rightScale.x = newRightX;
				transform.localScale = rightScale;
			}
		}
	}
	
	public virtual void setupDialogue ()
	{
		if (canTalk) {
			isTalking = true;
			
			if (itemString != null) {
				// A stored value of 1 under itemString plus the slot number selects the post
				// dialogue. state is kept because stoppedTalking reads it to decide on rewards.
				state = PlayerPrefs.GetInt (itemString + saveNum);
				
				if (state == 1) {
					sendPostDialogue ();
				} else {
					sendFirstDialogue ();
					if (isInQuestline) {
						// Starting the first dialogue writes this NPC's quest number and stage as
						// the slot's current progress.
						PlayerPrefs.SetInt ("questNum" + saveNum, questId);
						PlayerPrefs.SetInt ("questStage" + saveNum, questStage);
					}
				}
			}
		} else {
			isTalking = true;
			
			// When talking is locked, only postDialogue is shown. With none, isTalking is reset at
			// once so input is not blocked.
			if (postDialogue.Length != 0) {
				sendPostDialogue ();
			} else {
				isTalking = false;
			}
		}
	}
	
	public virtual void sendFirstDialogue ()
	{
		GameObject diagBox = GameObject.Find ("dialogueBox");
		diagBox.SendMessage ("startDialogue", dialogue, SendMessageOptions.DontRequireReceiver);
		diagBox.SendMessage ("finishedObject", gameObject, SendMessageOptions.DontRequireReceiver);
		// Relies on target having been set by OnTriggerEnter.
		target.SendMessage ("startedTalking", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void sendPostDialogue ()
	{
		GameObject diagBox = GameObject.Find ("dialogueBox");
		diagBox.SendMessage ("startDialogue", postDialogue, SendMessageOptions.DontRequireReceiver);
		diagBox.SendMessage ("finishedObject", gameObject, SendMessageOptions.DontRequireReceiver);
		target.SendMessage ("startedTalking", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		
		if (other.tag == "Player" || other.tag == "invisible") {
			BroadcastMessage ("playerTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
			target = other.gameObject;
			playerHere = true;
		}
	}
	
	public virtual void OnTriggerExit (Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible") {
			playerHere = false;
		}
	}
	
	public virtual IEnumerator stoppedTalking ()
	{
		// isTalking is cleared only after a 0.1 s wait.
		yield return new WaitForSeconds (0.1f);
		isTalking = false;
		// Rewards are given only after a first conversation that was allowed. A finished post
		// dialogue (state 1) instead locks talking and broadcasts deleteKey.
		if (state == 0 && canTalk) {
			if (itemAfterTalking != null) {
				spawnItem ();
			}
			if (messageAfterTalking != string.Empty) {
				doMessage ();
			}
		}
		if (state == 1) {
			canTalk = false;
			BroadcastMessage ("deleteKey", SendMessageOptions.DontRequireReceiver);
		}
		if (talkOnlyOnce) {
			canTalk = false;
		}
	}
	
	public virtual void spawnItem ()
	{
		if (itemSound != null && GetComponent<AudioSource>() != null) {
			GetComponent<AudioSource>().PlayOneShot (itemSound);
		}
		if (itemParticle != null) {
			Instantiate(itemParticle, transform.position, Quaternion.Euler (0, 0, 0));
		}
		Instantiate (itemAfterTalking, transform.position, Quaternion.Euler (0, 0, 0));
		// With getOnlyOnce, the item reference is cleared, so later conversations spawn nothing.
		if (getOnlyOnce) {
			itemAfterTalking = null;
		}
	}
	
	public virtual void doMessage ()
	{
		BroadcastMessage (messageAfterTalking, SendMessageOptions.DontRequireReceiver);
		// Blanking the message stops the stoppedTalking check from broadcasting it again.
		if (getOnlyOnce) {
			messageAfterTalking = string.Empty;
		}
	}
	
	public virtual void cutShort ()
	{
		isTalking = false;
	}
}
