/*
 * Cycles the renderer's texture through idle frames, or through attack frames while an attack
 * runs. tongueAttack and babyAttack start an attack by setting open, which plays the first four
 * attack textures. After each coroutine's delay, close plays the next four, and then idle resumes.
 * Update and the coroutines share counter and i as the frame clock and frame index, and each
 * coroutine zeroes both before changing phase.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class toadAnimator : MonoBehaviour
{
	public Texture[] idleTextures;
	public Texture[] attackTextures;
	public Texture[] hurtTextures;
	private bool isAttacking;
	private bool open;
	private bool close;
	private float counter;
	private int i;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (!isAttacking)
		{
			// counter grows by eight per second and at most one texture is shown per frame, so
			// idle plays at up to about eight textures per second.
			counter += Time.deltaTime * 8f;
			if (!(counter <= (float)i) && i < idleTextures.Length)
			{
				GetComponent<Renderer>().material.mainTexture = idleTextures[i];
				i++;
			}
			// Resetting here loops idle back to its first texture once every entry has been shown.
			if (i >= idleTextures.Length)
			{
				counter = 0f;
				i = 0;
			}
		}
		if (isAttacking)
		{
			if (open)
			{
				counter += Time.deltaTime * 8f;
				if (!(counter <= (float)i) && i < 4)
				{
					GetComponent<Renderer>().material.mainTexture = attackTextures[i];
					i++;
				}
				// The open phase ends after four textures, about half a second, and the last open
				// texture stays on screen until close is set.
				if (i > 3)
				{
					open = false;
					counter = 0f;
					i = 0;
				}
			}
			if (close)
			{
				counter += Time.deltaTime * 8f;
				if (!(counter <= (float)i) && i < 4)
				{
					// Closing shows attackTextures 4 to 7, so attackTextures must hold at least
					// eight entries.
					GetComponent<Renderer>().material.mainTexture = attackTextures[i + 4];
					i++;
				}
				if (i > 3)
				{
					close = false;
					open = false;
					isAttacking = false;
					counter = 0f;
					i = 0;
				}
			}
		}
	}

	public virtual IEnumerator tongueAttack()
	{
		isAttacking = true;
		counter = 0f;
		i = 0;
		open = true;
		// open finishes before this delay ends, so the close phase starts from a still mouth-open
		// frame.
		yield return new WaitForSeconds(0.75f);
		counter = 0f;
		i = 0;
		close = true;
	}

	public virtual IEnumerator babyAttack()
	{
		isAttacking = true;
		counter = 0f;
		i = 0;
		open = true;
		yield return new WaitForSeconds(3.4f);
		counter = 0f;
		i = 0;
		close = true;
	}

	public virtual void Main()
	{
	}
}
