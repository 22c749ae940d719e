/*
 * Acts as a one-shot trigger: the first Player or invisible-tagged object to enter saves quest
 * progress and a task flag for the current save slot. It then sends the man and, half a second
 * later, the woman into their run-in from spawnPoint, and destroys itself.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class moveFancyPeople : MonoBehaviour
{
    public GameObject fancyMan;
    public GameObject fancyWoman;
    public GameObject spawnPoint;
    public int questId;
    public int questStage;
    public string requiredTask;
    private bool didSpawn;
    private int saveNum;

    public virtual void Start()
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, so slot 0 is the default.
        saveNum = PlayerPrefs.GetInt("saveNum");
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if(!didSpawn)
        {
        	if(other.tag == "Player" || other.tag == "invisible")
        	{
        		// The flag is set before the coroutine starts, so re-entering during its
        		// one-second run cannot start it again.
        		didSpawn = true;
        		StartCoroutine(spawnPeople());
        	}
        }
    }

    public virtual IEnumerator spawnPeople()
    {
        // Keys carry the slot number, so with saveNum 2 the quest id is stored under "questNum2".
        PlayerPrefs.SetInt("questNum" + saveNum, questId);
        PlayerPrefs.SetInt("questStage" + saveNum, questStage);
        PlayerPrefs.SetInt(requiredTask + saveNum, 1);
        yield return new WaitForSeconds(0.5f);
        fancyMan.SendMessage("doRunIn",SendMessageOptions.DontRequireReceiver);
        fancyMan.transform.position = spawnPoint.transform.position;
        yield return new WaitForSeconds(0.5f);
        // The woman follows half a second after the man, and both are placed at the same spawn
        // point.
        fancyWoman.SendMessage("doRunIn",SendMessageOptions.DontRequireReceiver);
        fancyWoman.transform.position = spawnPoint.transform.position;
        Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
