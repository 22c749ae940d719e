/*
 * Plays flipbook animations chosen by horizontal speed: idle frames at 6 per second when still,
 * and swim frames at 4 × speed per second when moving. Frame i is shown once counter passes i, and
 * both reset after the last frame. openMouth plays the mouth frames forward and closeMouth plays
 * them backward, 0.15 s each. mouthOpen stops the idle and swim loop from the start of opening to
 * the end of closing.
 */
using UnityEngine;

[System.Serializable]
public class whaleAnimator : MonoBehaviour
{
	public Texture[] idleTextures;
	public Texture[] swimTextures;
	public Texture[] mouthTextures;
	private CharacterController controller;
	private bool mouthOpen;
	private float counter;
	private int i;
	
	public virtual void  Start ()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	public virtual void  Update ()
	{
		float speed;
		speed = controller.velocity.x;
		
		if (speed < 0)
		{
			speed *= -1;
		}
		
		if (!mouthOpen)
		{
			if (speed == 0)
			{
				counter += Time.deltaTime * 6;
				// i is shared by the idle and swim sets, so switching between them carries on from
				// the current index rather than frame 0.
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
			
			if (speed > 0)
			{
				// For example, speed 2 adds 8 to counter per second, which shows about 8 swim
				// frames a second.
				counter += (Time.deltaTime * 4 * speed);
				if (counter > i && i < swimTextures.Length)
				{
					GetComponent<Renderer>().material.mainTexture = swimTextures[i];
					i++;
				}
				
				if (i >= swimTextures.Length)
				{
					counter = 0;
					i = 0;
				}
			}
		}
	}
	
	public virtual System.Collections.IEnumerator openMouth ()
	{
		mouthOpen = true;
		for (int i = 0; i < mouthTextures.Length; ++i)
		{
			GetComponent<Renderer>().material.mainTexture = mouthTextures[i];
			yield return new WaitForSeconds(0.15f);
		}
	}
	
	public virtual System.Collections.IEnumerator closeMouth ()
	{
		for (int i = 0; i < mouthTextures.Length; ++i)
		{
			GetComponent<Renderer>().material.mainTexture = mouthTextures[mouthTextures.Length - 1 - i];
			yield return new WaitForSeconds(0.15f);
		}
		mouthOpen = false;
	}
}
