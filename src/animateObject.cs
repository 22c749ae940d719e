/*
 * Flipbook animation that swaps this renderer's main texture through the textures array at
 * frameRate frames per second. It plays once and then disables itself, or, with loop set, repeats
 * with an optional delayLoop pause.
 */
using System;
using UnityEngine;

[Serializable]
public class animateObject : MonoBehaviour
{
	public float frameRate;

	public bool loop;

	public float delayLoop;

	public Texture[] textures;

	private float counter;

	private int i;

	private bool canAnimate;

	public animateObject()
	{
		frameRate = 8f;
		canAnimate = true;
	}

	public virtual void Start()
	{
		if (loop)
		{
			i = UnityEngine.Random.Range(0, ((System.Array) this.textures).Length - 1);
		}
	}

	public virtual void Update()
	{
		if (canAnimate)
		{
			// counter counts elapsed frames: at frameRate 8 it gains 1 every 0.125 s, and
			// textures[i] is shown once counter passes i.
			counter += Time.deltaTime * frameRate;
			if (counter > (float) i)
			{
				GetComponent<Renderer>().material.mainTexture = textures[i];
				i++;
			}
			if (loop && counter >= (float) (((System.Array) this.textures).Length - 1))
			{
				counter = 0f;
				i = 0;
				if (delayLoop > 0f)
				{
					canAnimate = false;
					StartCoroutine(resetLoop());
				}
			}
			if (!loop && counter >= (float) (((System.Array) this.textures).Length - 1))
			{
				((Behaviour) this).enabled = false;
			}
		}
	}

	public virtual System.Collections.IEnumerator resetLoop()
	{
		yield return new WaitForSeconds(delayLoop);
		canAnimate = true;
	}
}
