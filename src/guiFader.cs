/*
 * Fades a GUI texture or text in from transparent after startDelay, holds it for timeOnScreen
 * seconds, then fades it out and destroys its GameObject. Start zeroes alpha and raises fadeIn,
 * Update steps alpha each frame and hands over to doFadeOut, which sets fadeOut after the hold.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class guiFader : MonoBehaviour
{
	public bool isText;

	public float timeOnScreen;

	public float fadeSpeed;

	public float startDelay;

	public bool canFadeOut;

	private bool fadeIn;

	private bool fadeOut;

	public guiFader()
	{
		timeOnScreen = 4f;
		fadeSpeed = 1f;
		canFadeOut = true;
	}

	public virtual IEnumerator Start()
	{
		if (!isText)
		{
			Color color = this.GetComponent<GUITexture>().color;
			color.a = 0f;
			this.GetComponent<GUITexture>().color = color;
		}
		else
		{
			Color color2 = this.GetComponent<GUIText>().color;
			color2.a = 0f;
			this.GetComponent<GUIText>().color = color2;
		}
		yield return new WaitForSeconds(startDelay);
		fadeIn = true;
	}

	public virtual void Update()
	{
		if (fadeIn)
		{
			if (!isText)
			{
				// Alpha rises by deltaTime/2 * fadeSpeed, 0.5 per second at the default speed, so
				// a texture reaches its 0.5 cap in one second and text reaches its 1.0 cap in two.
				float num = this.GetComponent<GUITexture>().color.a + Time.deltaTime / 2 * fadeSpeed;
				Color color = this.GetComponent<GUITexture>().color;
				color.a = num;
				this.GetComponent<GUITexture>().color = color;
				if (!(this.GetComponent<GUITexture>().color.a < 0.5f))
				{
					fadeIn = false;
					StartCoroutine_Auto(doFadeOut());
				}
			}
			else
			{
				float num3 = this.GetComponent<GUIText>().color.a + Time.deltaTime / 2 * fadeSpeed;
				Color color2 = this.GetComponent<GUIText>().color;
				color2.a = num3;
				this.GetComponent<GUIText>().color = color2;
				if (!(this.GetComponent<GUIText>().color.a < 1f))
				{
					fadeIn = false;
					StartCoroutine_Auto(doFadeOut());
				}
			}
		}
		if (fadeOut)
		{
			if (!isText)
			{
				float num5 = this.GetComponent<GUITexture>().color.a - Time.deltaTime / 2 * fadeSpeed;
				Color color3 = this.GetComponent<GUITexture>().color;
				color3.a = num5;
				this.GetComponent<GUITexture>().color = color3;
				// The object is destroyed once alpha reaches zero or below; at default speed a
				// texture takes one second to drop from 0.5.
				if (!(this.GetComponent<GUITexture>().color.a > 0))
				{
					fadeOut = false;
					UnityEngine.Object.Destroy(gameObject);
				}
			}
			else
			{
				float num7 = this.GetComponent<GUIText>().color.a - Time.deltaTime / 2 * fadeSpeed;
				Color color4 = this.GetComponent<GUIText>().color;
				color4.a = num7;
				this.GetComponent<GUIText>().color = color4;
				if (!(this.GetComponent<GUIText>().color.a > 0))
				{
					fadeOut = false;
					UnityEngine.Object.Destroy(gameObject);
				}
			}
		}
	}

	public virtual IEnumerator doFadeOut()
	{
		// With canFadeOut false the component disables itself and leaves the element at its
		// faded-in alpha.
		if (canFadeOut)
		{
			yield return new WaitForSeconds(timeOnScreen);
			fadeOut = true;
		}
		else
		{
			this.enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
