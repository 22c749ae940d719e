/*
 * Plays a frame sequence on this renderer and coordinates one-shot and looping animators in the
 * same hierarchy by message. A one-shot animator waits delay seconds and broadcasts turnOffLoop to
 * pause looping ones. It then plays once, broadcasts turnOnLoop, and disables itself.
 */
using System;
using UnityEngine;

[Serializable]
public class cutsceneAnimator : MonoBehaviour
{
	public string animationName;

	public float delay;

	public Texture[] frames;

	public float frameRate;

	public bool loop;

	private bool canLoop;

	private bool canAnimate;

	private float counter;

	private int i;

	public cutsceneAnimator()
	{
		frameRate = 8f;
		canLoop = true;
	}

	public virtual System.Collections.IEnumerator Start()
	{
		if (!loop)
		{
			yield return new WaitForSeconds(delay);
			BroadcastMessage("turnOffLoop");
			canAnimate = true;
		}
		print(animationName + " started");
	}

	public virtual void Update()
	{
		if (canAnimate || (loop && canLoop))
		{
			counter += Time.deltaTime * frameRate;
			// With 8 frames at frameRate 8, frames 0 to 7 show over one second before counter
			// reaches 8 and the pass ends.
			if (counter > (float)i && counter < (float)((Array)frames).Length)
			{
				GetComponent<Renderer>().material.mainTexture = frames[i];
				i++;
			}
			if (!(counter < (float)((Array)frames).Length))
			{
				if (!loop)
				{
					BroadcastMessage("turnOnLoop");
					((Behaviour) this).enabled = false;
				}
				else
				{
					i = 0;
					counter = 0f;
				}
			}
		}
	}

	public virtual void turnOffLoop()
	{
		if (loop)
		{
			canLoop = false;
		}
	}

	public virtual void turnOnLoop()
	{
		if (loop)
		{
			canLoop = true;
		}
	}
}
