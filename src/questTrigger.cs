/*
 * Acts as a quest checkpoint: entering it records its own flag plus its quest id and stage for the
 * current slot, then removes it. At Start it works out whether the saved quest has already passed
 * this stage. If so, entries are ignored at once and the object is destroyed after a quarter
 * second.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class questTrigger : MonoBehaviour
{
    public string triggerName;
    public int questId;
    public int questStage = 2;
    public bool canReuse = true;
    private int saveNum;
    private bool stagePassed;

    public virtual IEnumerator Start()
    {
        saveNum = PlayerPrefs.GetInt("saveNum");
        
        int checkId = PlayerPrefs.GetInt("questNum" + saveNum);
        int checkStage = PlayerPrefs.GetInt("questStage" + saveNum);
        
        print(checkId + " " + checkStage);
        // Example with questId 2 and questStage 2: a saved quest 2 at stage 3, or any saved quest
        // above 2, counts as passed; a saved quest 2 at stage 2 does not.
        stagePassed = checkId > questId || (checkId == questId && checkStage > questStage);
        
        yield return new WaitForSeconds(0.25f);
        
        if(checkId == questId)
        {
        	if(checkStage > questStage)
        	{
        		Destroy(gameObject);
        	}
        }
        
        else if(checkId > questId)
        {
        	Destroy(gameObject);
        }
        
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if(!stagePassed && (other.tag == "Player" || other.tag == "invisible"))
        {
            PlayerPrefs.SetInt(triggerName + saveNum, 1);
            PlayerPrefs.SetInt("questNum" + saveNum, questId);
        	PlayerPrefs.SetInt("questStage" + saveNum, questStage);
            Destroy(gameObject);
        }
    }

    public virtual void alreadyUsed()
    {
        // The trigger is removed only when it is marked as not reusable.
        if(!canReuse)
        {
        	Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
