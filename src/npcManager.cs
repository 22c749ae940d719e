/*
 * Runs a quest-giver NPC. While a Player or invisible-tagged object is inside its trigger, an up
 * input or a tap in the middle third of the screen opens dialogue through the object named
 * dialogueBox. Which lines are sent depends on canTalk, decided at Start from the saved quest id
 * and stage, and on the required item's flag for the current slot. When dialogue ends,
 * stoppedTalking records the first or completed stage and then activates activateItem or spawns
 * the reward. The NPC keeps turning to face the last player that entered.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class npcManager : MonoBehaviour
{
    public string requiredItem;
    public bool itemIsCommon;
    public string postBroadcast;
    public int questId;
    public int firstStage = 1;
    public String[] firstDialogue;
    public GameObject activateItem;
    public int completedStage = 2;
    public String[] completedDialogue;
    public String[] postDialogue;
    public GameObject rewardObject;
    public AudioClip itemSound;
    public GameObject itemParticle;
    private bool playerHere;
    private bool isTalking;
    private bool isCompleted;
    private GameObject target;
    private float origX;
    private int state;
    /// <summary>
    /// canTalk is false once the quest is over or the item was already collected when the scene
    /// started; in that case only postDialogue can play.
    /// </summary>
    private bool canTalk = true;
    private bool mobilePressed;
    private int saveNum;

    public virtual void Start()
    {
        saveNum = PlayerPrefs.GetInt("saveNum");
        origX = transform.localScale.x;
        int savedQuestId;
        savedQuestId = PlayerPrefs.GetInt("questNum" + saveNum);
        int savedQuestStage;
        savedQuestStage = PlayerPrefs.GetInt("questStage" + saveNum);
        
        // Example with questId 3 and completedStage 2: a saved quest 3 at stage 2 or more, or any
        // saved quest above 3, ends talking. A saved quest 3 at stage 1 keeps talking unless the
        // item flag below is already 1.
        if(savedQuestId == questId && savedQuestStage >= completedStage)
        {
        	canTalk = false;
        }
        
        if(savedQuestId > questId)
        {
        	canTalk = false;
        }
        
        // The item flag is keyed by item name plus slot, so "gem" in slot 0 reads "gem0"; a
        // missing key reads 0.
        state = PlayerPrefs.GetInt(requiredItem + saveNum);
        
        if(state == 1)
        {
        	canTalk = false;
        }
    }

    public virtual void Update()
    {
        if(Input.GetButtonDown("key1down") || Input.GetAxis("p1vertical") > 0.75f || Input.GetAxis("win-dpad-vert") > 0.75f || Input.GetAxis("lin-dpad-vert") > 0.75f || Input.GetKeyDown(KeyCode.Joystick1Button6))
        {
        	if(playerHere && !isTalking)
        	{
        		setupDialogue();
        	}
        }
        
        // mobilePressed latches once a touch starts dialogue and clears only when no touches
        // remain, so a held finger does not reopen it.
        if(Input.touchCount > 0)
        {
        	if(!mobilePressed)
        	{
        		int i = 0;
        		Touch[] tempArray= Input.touches;
        		int finish = tempArray.Length;
        		while(i < finish) {
        			// Touches in the left third of the screen are ignored.
        			if(tempArray[i].position.x <= Screen.width/3)
        			{
        				
        			}
        			
        			else
        			{
        				// This uses integer division: with a width of 1000, the active band is x
        				// above 333 and below 666.
        				if(tempArray[i].position.x < Screen.width/3*2)
        				{
        					if(playerHere && !isTalking)
        					{
        						mobilePressed = true;
        						setupDialogue();
        					}
        				}
        			}
        			i++;
        		}
        	}
        }
        
        else
        {
        	mobilePressed = false;
        }
        
        if(target != null)
        {
        	// The scale sign flips toward the target, and target stays set after the player
        	// leaves, so facing continues.
        	if(target.transform.position.x < transform.transform.position.x)
        	{
        		transform.localScale = new Vector3(-origX, transform.localScale.y, transform.localScale.z);
        	}
        	
        	else
        	{
        		transform.localScale = new Vector3(origX, transform.localScale.y, transform.localScale.z);
        	}
        }
    }

    public virtual void setupDialogue()
    {
        
        // BroadcastMessage runs its receivers before returning, so the item flag read below sees
        // anything they stored.
        if(itemIsCommon)
        {
            GameObject gui;
            gui = GameObject.Find("GUI");
            gui.BroadcastMessage("checkForCommon", requiredItem, SendMessageOptions.DontRequireReceiver);
        }
        
        if(canTalk)
        {
        	// isTalking blocks new input until stoppedTalking or cutShort clears it.
        	isTalking = true;
        	// The flag is read again here because the item may have been collected since Start.
        	state = PlayerPrefs.GetInt(requiredItem + saveNum);
        	
        	if(state == 0)
        	{
        		sendFirstDialogue();
        	}
        	
        	if(state == 1)
        	{
        		sendCompletedDialogue();
        	}
        }
        
        else
        {
            isTalking = true;
        
        	// With no post lines there is nothing to show, so talking ends at once.
        	if(postDialogue.Length != 0)
        	{
        		sendPostDialogue();
        	}
        
        	else {
        		isTalking = false;
        	}
        }
    }

    public virtual void sendFirstDialogue()
    {
        GameObject dB;
        dB = GameObject.Find("dialogueBox");
        // The lines are passed first, then this object is passed through finishedObject.
        dB.SendMessage("startDialogue", firstDialogue, SendMessageOptions.DontRequireReceiver);
        dB.SendMessage("finishedObject", gameObject, SendMessageOptions.DontRequireReceiver);
        
        // target is set whenever Update calls setupDialogue, since playerHere and target are
        // assigned together on trigger entry.
        target.SendMessage("startedTalking",SendMessageOptions.DontRequireReceiver);
        
    }

    public virtual void sendCompletedDialogue()
    {
        GameObject dB;
        dB = GameObject.Find("dialogueBox");
        dB.SendMessage("startDialogue", completedDialogue, SendMessageOptions.DontRequireReceiver);
        dB.SendMessage("finishedObject", gameObject, SendMessageOptions.DontRequireReceiver);
        
        target.SendMessage("startedTalking",SendMessageOptions.DontRequireReceiver);
    }

    public virtual void sendPostDialogue()
    {
        GameObject dB;
        dB = GameObject.Find("dialogueBox");
        dB.SendMessage("startDialogue", postDialogue, SendMessageOptions.DontRequireReceiver);
        dB.SendMessage("finishedObject", gameObject, SendMessageOptions.DontRequireReceiver);
        
        target.SendMessage("startedTalking",SendMessageOptions.DontRequireReceiver);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" || other.tag == "invisible")
        {
            // playerTarget, carrying the player object, goes to this object and its children
            // before the player is recorded.
            BroadcastMessage("playerTarget", other.gameObject,SendMessageOptions.DontRequireReceiver);
            target = other.gameObject;
            playerHere = true;
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player" || other.tag == "invisible")
        {
        	// target is kept, so facing continues after the player leaves, but dialogue input is
        	// ignored.
        	playerHere = false;
        }
    }

    public virtual IEnumerator stoppedTalking()
    {
        // Because isTalking is still true during the 0.1-second wait, a press within that time
        // cannot reopen dialogue.
        yield return new WaitForSeconds(0.1f);
        isTalking = false;
        
        if(state == 1 && canTalk)
        {
        	// canTalk is set only for the first or completed dialogue, so a post dialogue leaves the
        	// saved quest alone; canTalk is cleared right after, so the reward spawns once.
        	if(rewardObject != null && canTalk)
        	{
        		spawnReward();
        	}
        	
        	// Example with questId 3 and completedStage 2 in slot 0: questNum0 becomes 3 and
        	// questStage0 becomes 2, so on the next Start this NPC offers only post dialogue.
        	canTalk = false;
        	PlayerPrefs.SetInt("questNum" + saveNum, questId);
        	PlayerPrefs.SetInt("questStage" + saveNum, completedStage);
        	// deleteKey goes only to components on this object, not to its children.
        	SendMessage("deleteKey",SendMessageOptions.DontRequireReceiver);
        	
        	// postBroadcast is an optional follow-up message to this object and its children.
        	if(postBroadcast != String.Empty)
        	{
        		BroadcastMessage(postBroadcast, SendMessageOptions.DontRequireReceiver);
        	}
        }
        
        if(state == 0 && canTalk)
        {
            // On the first talk, firstStage is recorded as the current stage and activateItem is
            // enabled if set.
            PlayerPrefs.SetInt("questNum" + saveNum, questId);
        	PlayerPrefs.SetInt("questStage" + saveNum, firstStage);
        	
        	if(activateItem != null)
        	{
        		activateItem.SetActive(true);
        	}
        }
    }

    public virtual void spawnReward()
    {
        // The sound plays only when both a clip and an AudioSource exist.
        if(itemSound != null && GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().PlayOneShot(itemSound);
        }
        
        if(itemParticle != null)
        {
        	Instantiate(itemParticle, transform.position, Quaternion.Euler(0,0,0));
        }
        
        GameObject itemReward;
        itemReward = ((GameObject)(Instantiate(rewardObject, transform.position, Quaternion.Euler(0,0,0)) as GameObject));
    }

    public virtual void cutShort()
    {
        // isTalking is cleared at once, skipping the delay and the quest saving done by
        // stoppedTalking.
        isTalking = false;
    }

    public virtual void Main()
    {
    }
}
