/*
 * Broadcasts the configured message name to targetObject and all its children whenever
 * sendTheMessage is called; receivers are optional.
 */
using System;
using UnityEngine;

[Serializable]
public class messageSender : MonoBehaviour
{
    public GameObject targetObject;
    public string message;

    public virtual void sendTheMessage()
    {
        targetObject.BroadcastMessage(message, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Main()
    {
    }
}
