/*
 * Carries an object tagged "Player" or "invisible" on a platform by making it a child of the
 * platform's transform. An object qualifies only if it enters more than 0.25 above the platform's
 * y, and only once 0.25 s have passed since Start. It is released when it leaves the trigger or
 * drops below the platform's y. Optional enter and exit messages go to messageTarget, and on exit
 * the rider is sent "getScale" with a value read using the save slot loaded in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class platformMover : MonoBehaviour
{
    public bool messageTrigger;

    public string enterMessage;

    public string exitMessage;

    public GameObject messageTarget;

    public platformMover()
    {
        enterMessage = string.Empty;
        exitMessage = string.Empty;
    }

    private GameObject target;

    /// <summary>
    /// Stays false for the first 0.25 s, so trigger entries during that time are ignored.
    /// </summary>
    private bool canHappen;

    private int saveNum;

    public virtual IEnumerator Start()
    {
        saveNum = PlayerPrefs.GetInt("saveNum");
        yield return new WaitForSeconds(0.25f);
        canHappen = true;
    }

    public virtual void Update()
    {
        if (target != null)
        {
            Vector3 position = target.transform.position;
            // Releases the rider as soon as its y falls below the platform's own y, even without a
            // trigger exit.
            if (!(position.y >= transform.position.y))
            {
                target.transform.parent = null;
                target = null;
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        Vector3 position = other.transform.position;
        Vector3 position2;
        if (position.y > transform.position.y + 0.25f && canHappen && other.tag == "Player")
        {
            other.transform.parent = transform;
            target = other.gameObject;
            if (messageTrigger)
            {
                // messageTarget has to be assigned whenever messageTrigger is on.
                messageTarget.SendMessage(enterMessage, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            position2 = other.transform.position;
            if (position2.y > transform.position.y + 0.25f && canHappen && other.tag == "invisible")
            {
                other.transform.parent = transform;
                target = other.transform.gameObject;
                if (messageTrigger)
                {
                    messageTarget.SendMessage(enterMessage, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        // Only objects still parented here are handled, so a rider already released by Update gets
        // no getScale or exit message.
        if (other.transform.parent == transform)
        {
            other.transform.parent = null;
            if (target == other.gameObject)
            {
                target = null;
            }
            // The key joins "deerType" and the save number, so save 2 reads "deerType2". A missing
            // key yields 0.
            other.SendMessage("getScale", PlayerPrefs.GetInt(RuntimeServices.op_Addition("deerType", saveNum)), SendMessageOptions.DontRequireReceiver);
            if (messageTrigger)
            {
                messageTarget.SendMessage(exitMessage, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public virtual void Main()
    {
    }
}
