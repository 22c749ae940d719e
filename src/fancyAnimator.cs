/*
 * Animates a character sprite by swapping the renderer's main texture according to its
 * CharacterController state. While grounded it plays a run cycle when moving sideways and a
 * half-speed idle cycle when standing still; while airborne it shows the first run frame. While
 * the flower flag is set it shows a single hold texture instead. The run and idle cycles share one
 * counter and frame index, so switching between them carries the position over. holdingFlower and
 * lostFlower set and clear the flag.
 */
using System;
using UnityEngine;

[Serializable]
public class fancyAnimator : MonoBehaviour
{
    public Texture[] runTextures;
    public Texture[] idleTextures;
    public Texture holdTexture;
    private CharacterController controller;
    /// <summary>
    /// counter measures progress through the current cycle in frames, as a float; i is the index of
    /// the next frame to show.
    /// </summary>
    private float counter;
    private float xVel;
    private int i;
    private float frameRate = 12;
    private bool isHoldingFlower;

    public virtual void Start()
    {
        controller = (CharacterController)GetComponent(typeof(CharacterController));
    }

    public virtual void Update()
    {
        if (!isHoldingFlower)
        {
        	// Only horizontal speed matters, taken as a magnitude; a speed above 0 but no more
        	// than 0.5 leaves the current frame unchanged.
        	xVel = controller.velocity.x;
        
        	if(xVel < 0)
        	{
        		xVel *= -1;
        	}
        
        	if(xVel > 0.5f)
        	{
        		if(controller.isGrounded)
        		{
        			// counter advances 12 per second, and frame i is shown once counter passes i,
        			// at most one frame per Update. With 4 run textures, frame 0 appears right
        			// after a reset, frame 3 once counter passes 3, and the cycle restarts once
        			// counter passes 4.
        			counter += Time.deltaTime * frameRate;
        			
        			if(counter < runTextures.Length && counter > i)
        			{
        				GetComponent<Renderer>().material.mainTexture = runTextures[i];
        				i++;
        			}
        			
        			if(counter > runTextures.Length)
        			{
        				counter = 0;
        				i=0;
        				
        			}		
        		}
        	}
        
        	if(xVel == 0)
        	{
        		if(controller.isGrounded)
        		{
        			// This is half of frameRate, so idle frames advance 6 per second.
        			counter += Time.deltaTime * frameRate / 2;
        			
        			if(counter < idleTextures.Length && counter > i)
        			{
        				GetComponent<Renderer>().material.mainTexture = idleTextures[i];
        				i++;
        			}
        			
        			if(counter > idleTextures.Length)
        			{
        				counter = 0;
        				i=0;
        				
        			}		
        		}
        	}
        	
        	if(!controller.isGrounded)
        	{
        		// At least one run texture is needed, since index 0 is read on every airborne
        		// frame.
        		GetComponent<Renderer>().material.mainTexture = runTextures[0];
        	}
        }
        
        else
        {
        	// Assigning only when the texture differs avoids touching the material on every frame
        	// while holding.
        	if(GetComponent<Renderer>().material.mainTexture != holdTexture)
        	{
        		GetComponent<Renderer>().material.mainTexture = holdTexture;
        	}
        }
    }

    public virtual void holdingFlower()
    {
        isHoldingFlower = true;
    }

    public virtual void lostFlower()
    {
        isHoldingFlower = false;
    }

    public virtual void Main()
    {
    }
}
