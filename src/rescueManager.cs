/*
 * Records, per save slot, that the deer were rescued when an object named DeerFriendly(Clone)
 * enters its trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class rescueManager : MonoBehaviour
{
    private int saveNum;

    public virtual void Start()
    {
        saveNum = PlayerPrefs.GetInt("saveNum");
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Instantiate appends (Clone) to the name, so this matches spawned copies rather than a
        // placed original.
        if(other.name == "DeerFriendly(Clone)")
        {
        	print("deers were rescued");
        	PlayerPrefs.SetInt("rescueDeer" + saveNum, 1);
        }
    }

    public virtual void Main()
    {
    }
}
