/*
 * Flipbook animator that swaps the renderer's main texture through an idle loop at 8 frames per
 * second. When attackAnimation arrives by message or RPC, it plays the throw sequence once at 14
 * frames per second, then returns to idle.
 */
using UnityEngine;

public class baboonAnimator : MonoBehaviour {

	public Texture[] idleTextures;
	public Texture[] throwTextures;
	
	private bool isAttacking;
	
	private float counter;
	private int i;
	
	void Start () {		
	
	}
	
	////////////
	// UPDATE //
	////////////
	void Update () {
		
		if (isAttacking == false)
		{ 
			counter += Time.deltaTime * 8;		
			// Frame i shows once counter passes i; for example, idle frame 3 appears after about
			// 3/8 s.
			if (counter > i && i < idleTextures.Length)
			{ 
				GetComponent<Renderer>().material.mainTexture = idleTextures[i];
				i++;	
				
			}	
			if (i >= idleTextures.Length)
			{
				counter = 0;
				i = 0;	
			}	
		}
		else
		{
			counter += Time.deltaTime * 14;		
			if (counter > i && i < throwTextures.Length)
			{ 
				GetComponent<Renderer>().material.mainTexture = throwTextures[i];
				i++;	
				
			}	
			if (i >= throwTextures.Length)
			{
				counter = 0;
				i = 0;	
				isAttacking = false;
			}		
		}
	}
	
	
	//////////////////////
	// SET ANIM VISIBLE //
	//////////////////////
	[RPC]
	void attackAnimation ()
	{
		isAttacking = true;
		counter = 0;
		i = 0;	
	}
			
}
