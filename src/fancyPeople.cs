/*
 * Moves a non-player character sideways with a CharacterController under simple gravity. After
 * lostFlower runs, it follows the first Player or invisible-tagged object that entered its
 * trigger, closing in from the right until within distanceFromDeer. After doRunIn it ignores that
 * target, runs right for runInTime seconds, then stands. presentFlower, lostFlower and doRunIn
 * arrive as messages and pass flower and heart events on to child and heart objects. Collisions
 * with other tagged characters are switched off on contact.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class fancyPeople : MonoBehaviour
{
    public bool holdingFlower;
    public GameObject flowerItem;
    public GameObject heartHolder;
    public GameObject churchTrigger;
    public bool hasHeart;
    public GameObject heartObject;
    public float distanceFromDeer = 4;
    public float speed = 6;
    public float runInTime = 1;
    private float yVel;
    private float xMove;
    private CharacterController controller;
    private GameObject target;
    private bool followTarget;
    private float origX;
    //church
    private bool inChurch;
    private bool churchRun;

    public virtual void Start()
    {
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        // origX is stored as a magnitude, so origX always faces right and -origX faces left,
        // whatever sign the scale starts with.
        origX = transform.localScale.x;
        
        if(origX < 0)
        {
        	origX *= -1;
        }
    }

    public virtual void Update()
    {
        if(!controller.isGrounded)
        {
        	// Gravity of 50 units per second squared accumulates while airborne.
        	yVel -= 50 * Time.deltaTime;
        }
        
        else
        {
        	// A small constant downward push keeps the controller touching the ground, so
        	// isGrounded stays true on the next frame.
        	yVel = -3;
        }

        if(!inChurch)
        {
        
        	if(followTarget)
        	{
        		float distance;
        		distance = transform.position.x - target.transform.position.x;
        		
        		if(distance < 0)
        		{
        			distance *= -1;
        		}
        		
        		// Example: standing at x 10 with the target at 3 gives a distance of 7, above the
        		// default 4, so the character faces left and moves at -6 units per second until it
        		// is within 4. Only a target on the left produces movement; a target on the right
        		// gives zero.
        		if(distance > distanceFromDeer)
        		{
        			if(transform.position.x > target.transform.position.x)
        			{
        				transform.localScale = new Vector3(-origX, transform.localScale.y, transform.localScale.z);
        				xMove = -speed;
        			}
        			
        			else
        			{
        				xMove = 0;
        			}
        		}
        		
        		else
        		{
        			xMove = 0;
        		}
        	}
        	
        }
        
        else
        {
        	// Nothing in this class clears inChurch once it is set, so following stops for good.
        	if(churchRun)
        	{
        		xMove = speed;
        	}
        	
        	else
        	{
        		xMove = 0;
        	}
        }
        
        
        // Both speeds are scaled by frame time here, so xMove and yVel are per-second values.
        controller.Move(new Vector3(xMove * Time.deltaTime, yVel * Time.deltaTime, 0));
    }

    public virtual void presentFlower()
    {
        // holdingFlower is an inspector flag; without it this call does nothing.
        if(holdingFlower)
        {
        	flowerItem.SetActive(true);
        	// This reaches the holdingFlower method on this object and its children, such as the
        	// animator's switch to the hold texture.
        	BroadcastMessage("holdingFlower", SendMessageOptions.DontRequireReceiver);
        	heartHolder.BroadcastMessage("activateHeart", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual IEnumerator lostFlower()
    {
        if(holdingFlower)
        {
            heartHolder.SendMessage("lostFlower", SendMessageOptions.DontRequireReceiver);
        }
        
        if(hasHeart)
        {
        	heartObject.SendMessage ("breakHeart", SendMessageOptions.DontRequireReceiver);
        }
        
        // The half-second delay comes before following begins and before the church trigger
        // appears.
        yield return new WaitForSeconds(0.5f);
        
        followTarget = true;
        
        if(churchTrigger != null)
        {
        	churchTrigger.SetActive(true);
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // The first qualifying object becomes the target and is never replaced.
        if(target == null)
        {
        	if(other.tag == "Player" || other.tag == "invisible")
        	{
        		target = other.gameObject;
        	}
        }
        
        if(other.tag == "Player" || other.tag == "invisible" || other.tag == "Enemy" || other.tag == "Friendly")
        {
           // This check avoids pairing the character's own collider with itself.
           if(other.GetComponent<Collider>() != GetComponent<Collider>())
           {
    			Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
    	   }
        }
    }

    public virtual IEnumerator doRunIn()
    {
        inChurch = true;
        churchRun = true;
        // The character faces right for the run into the church.
        transform.localScale = new Vector3(origX, transform.localScale.y, transform.localScale.z);
        // churchRun stays true for runInTime seconds, and during that time Update moves at +speed.
        yield return new WaitForSeconds(runInTime);
        churchRun = false;
    }

    public virtual void Main()
    {
    }
}
