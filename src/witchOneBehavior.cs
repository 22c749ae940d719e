/*
 * Runs a witch encounter. When the player is in range and presses up, or taps the middle third of
 * the screen, she speaks her first dialogue. After stoppedTalking runs, she fires homing
 * projectiles every 2.8 seconds. The fight ends after 30 seconds with no projectile hit, since
 * each hit calls resetCounter. Talking to her again then plays the completed dialogue, spawns the
 * reward once and deletes the key prompt. Saved progress past this quest stage disables talking
 * from the start.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class witchOneBehavior : MonoBehaviour
{
	public string[] firstDialogue;

	public string[] completedDialogue;

	public GameObject rewardObject;

	public GameObject projectile;

	public GameObject projPos;

	public int questId = 9;

	public int questStage = 1;

	public AudioClip itemSound;

	public GameObject itemParticle;

	private bool didAttack;

	private bool isAttacking;

	private bool playerHere;

	private bool isTalking;

	private GameObject target;

	private float origX;

	private bool canTalk = true;

	private float dodgeCounter;

	private float attackCounter = 2f;

	private bool mobilePressed;

	private int saveNum;

	public virtual void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		origX = transform.localScale.x;
		int num1 = PlayerPrefs.GetInt("questNum" + saveNum);
		int num2 = PlayerPrefs.GetInt("questStage" + saveNum);
		// Progress past this point, either a later stage of this quest or a higher quest id, means
		// the encounter is over. For example, with questId 9 and stage 1, a save of 9/2 or
		// 10/anything both qualify.
		if (num1 == questId && num2 > questStage)
		{
			canTalk = false;
			BroadcastMessage("deleteKey", SendMessageOptions.DontRequireReceiver);
		}

		if (num1 > questId)
		{
			canTalk = false;
			BroadcastMessage("deleteKey", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Update()
	{
		if (target != null)
		{
			// Faces the last player seen by setting the sign of the x scale from the stored
			// original.
			Vector3 temp = target.transform.position;
			if (temp.x < transform.position.x)
			{
				Vector3 tempScale3;
				float tempName13;
				tempScale3 = transform.localScale;
				tempScale3.x = tempName13 = -origX;
				transform.localScale = tempScale3;
			}
			else
			{
				Vector3 tempScale3;
				float tempName14;
				tempScale3 = transform.localScale;
				tempScale3.x = tempName14 = origX;
				transform.localScale = tempScale3;
			}
		}

		// Axes are read every frame, so holding up keeps calling here, but isTalking stops a
		// second dialogue from starting.
		if (Input.GetButtonDown("key1down") || Input.GetAxis("p1vertical") > 0.75f || Input.GetAxis("win-dpad-vert") > 0.75f || Input.GetAxis("lin-dpad-vert") > 0.75f || Input.GetKeyDown(KeyCode.Joystick1Button6))
		{
			if (playerHere && !isTalking && !isAttacking)
			{
				setupDialogue();
			}
		}

		if (Input.touchCount > 0)
		{
			if (!mobilePressed)
			{
				int i = 0;
				Touch[] fingers = Input.touches;
				for (int fingersLen = fingers.Length; i < fingersLen; i++)
				{
					// Only touches in the middle third count. On a 900-pixel-wide screen that
					// means x between 300 and 600. mobilePressed limits it to one dialogue per
					// touch until every finger lifts.
					if (Input.touches[i].position.x > Screen.width / 3)
					{
						if (Input.touches[i].position.x < Screen.width / 3 * 2)
						{
							mobilePressed = true;
							if (playerHere && !isTalking && !isAttacking)
							{
								setupDialogue();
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

		if (isAttacking)
		{
			dodgeCounter += Time.deltaTime;
			// attackCounter starts at 2, so the first shot comes about 0.8 s into the fight and
			// then one every 2.8 s.
			attackCounter += Time.deltaTime;
			if (attackCounter > 2.8f)
			{
				attackCounter = 0;
				StartCoroutine(doAttack());
			}

			// When the fight ends, the key prompt comes back and the tired animation takes over.
			if (dodgeCounter > 30f)
			{
				isAttacking = false;
				didAttack = true;
				BroadcastMessage("activateKey", SendMessageOptions.DontRequireReceiver);
				BroadcastMessage("tiredAnimation", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual IEnumerator doAttack()
	{
		BroadcastMessage("doingAttack", SendMessageOptions.DontRequireReceiver);
		// The projectile appears a quarter second into the attack animation.
		yield return new WaitForSeconds(0.25f);
		GameObject proj = (GameObject)Instantiate(projectile, projPos.transform.position, Quaternion.Euler(0, 0, 0));
		// The projectile learns which object to chase and which object to notify when it hits the
		// player.
		proj.SendMessage("getTarget", target, SendMessageOptions.DontRequireReceiver);
		proj.SendMessage("returnTo", gameObject, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void resetCounter()
	{
		dodgeCounter = 0;
	}

	public virtual void setupDialogue()
	{
		isTalking = true;
		if (canTalk)
		{
			// Before the fight the first dialogue plays, and afterwards the completed one. When
			// canTalk is false, isTalking is cleared right away.
			if (!didAttack)
			{
				sendFirstDialogue();
			}

			if (didAttack)
			{
				sendCompletedDialogue();
			}
		}
		else
		{
			isTalking = false;
		}
	}

	public virtual void sendFirstDialogue()
	{
		// Sends the lines to the object named dialogueBox, passes this object through
		// finishedObject and tells the player that talking has started.
		GameObject box = GameObject.Find("dialogueBox");
		box.SendMessage("startDialogue", firstDialogue, SendMessageOptions.DontRequireReceiver);
		box.SendMessage("finishedObject", gameObject, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("startedTalking", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void sendCompletedDialogue()
	{
		GameObject box = GameObject.Find("dialogueBox");
		box.SendMessage("startDialogue", completedDialogue, SendMessageOptions.DontRequireReceiver);
		box.SendMessage("finishedObject", gameObject, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("startedTalking", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			BroadcastMessage("playerTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
			// The target is kept after the player leaves the trigger, so facing and aiming
			// continue out of range.
			target = other.gameObject;
			playerHere = true;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			playerHere = false;
		}
	}

	public virtual IEnumerator stoppedTalking()
	{
		yield return new WaitForSeconds(0.1f);
		isTalking = false;
		// After the first dialogue, the fight starts and the key prompt is hidden.
		if (!didAttack)
		{
			isAttacking = true;
			BroadcastMessage("deactivateKey", SendMessageOptions.DontRequireReceiver);
		}

		if (didAttack)
		{
			// canTalk is cleared right after, so the reward spawns only once.
			if (rewardObject != null && canTalk)
			{
				spawnReward();
			}

			canTalk = false;
			// SendMessage reaches only this object, unlike the BroadcastMessage calls elsewhere,
			// which also reach children.
			SendMessage("deleteKey", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void spawnReward()
	{
		if (itemSound != null && GetComponent<AudioSource>() != null)
		{
			GetComponent<AudioSource>().PlayOneShot(itemSound);
		}

		if (itemParticle != null)
		{
			Instantiate(itemParticle, transform.position, Quaternion.Euler(0, 0, 0));
		}

		GameObject clone = (GameObject)Instantiate(rewardObject, transform.position, Quaternion.Euler(0, 0, 0));
	}

	public virtual void cutShort()
	{
		// Ends the conversation without starting the fight or giving the reward.
		isTalking = false;
	}
}
