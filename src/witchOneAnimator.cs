/*
 * Animates a flip-book by swapping this renderer's texture at 8 frames per second. It loops the
 * idle frames, or the tired frames after tiredAnimation, and after doingAttack it plays the attack
 * frames once before returning to idle.
 */
using System;
using UnityEngine;

[System.Serializable]
public class witchOneAnimator : MonoBehaviour
{
	public Texture[] idleTextures;

	public Texture[] attackTextures;

	public Texture[] tiredTextures;

	private float counter;

	private float frameRate = 8f;

	private int i;

	private bool isAttacking;

	private bool isTired;

	public virtual void Update()
	{
		if (!isAttacking)
		{
			counter += Time.deltaTime * frameRate;
			// counter counts frames elapsed and restarts when it reaches the last index. For
			// example, with 5 idle textures this loop shows indices 1 to 4 and never draws index
			// 0.
			if (counter >= idleTextures.Length - 1)
			{
				i = 0;
				counter = 0;
			}

			if (counter > i)
			{
				i++;
				if (!isTired)
				{
					GetComponent<Renderer>().material.mainTexture = idleTextures[i];
				}
				else
				{
					GetComponent<Renderer>().material.mainTexture = tiredTextures[i];
				}
			}
		}
		else
		{
			counter += Time.deltaTime * frameRate;
			if (counter >= attackTextures.Length - 1)
			{
				i = 0;
				counter = 0;
				// Reaching the end of the attack frames switches back to the idle branch on the
				// next Update.
				isAttacking = false;
			}

			if (counter > i)
			{
				i++;
				GetComponent<Renderer>().material.mainTexture = attackTextures[i];
			}
		}
	}

	public virtual void doingAttack()
	{
		isAttacking = true;
		i = 0;
		counter = 0;
	}

	public virtual void tiredAnimation()
	{
		isTired = true;
	}
}
