/*
 * When a Player or invisible-tagged object touches it, it broadcasts presentFlower to
 * triggerObject and its children, spawns the pickup particle at its position and destroys itself,
 * so it fires once.
 */
using System;
using UnityEngine;

[Serializable]
public class flowerTrigger : MonoBehaviour
{
    public GameObject triggerObject;
    public GameObject takeParticle;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" || other.tag == "invisible")
        {
        	triggerObject.BroadcastMessage("presentFlower",SendMessageOptions.DontRequireReceiver);
        	Instantiate(takeParticle, transform.position, Quaternion.Euler(0,0,0));
        	Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
