/*
 * Flashes a "saved" GUIText and a second text together. savedGameFade starts a cycle: fade in,
 * hold for two seconds through a coroutine, then fade out. inProgress blocks new requests until
 * the fade-out ends.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;

[Serializable]
public class savedGUIFader : MonoBehaviour
{
	public GUIText blackText;

	private bool fadeIn;

	private bool fadeOut;

	private bool inProgress;

	public savedGUIFader()
	{
	}

	public virtual void Start()
	{
		float num = 0f;
		Color color = GetComponent<GUIText>().color;
		color.a = num;
		GetComponent<GUIText>().color = color;
		num = 0f;
		Color color4 = blackText.color;
		color4.a = num;
		blackText.color = color4;
	}

	public virtual void Update()
	{
		float num;
		Color color;
		float num2;
		Color color2;
		float num3;
		Color color3;
		float num4;
		Color color4;
		if (fadeIn)
		{
			Color color5 = GetComponent<GUIText>().color;
			// The alpha rises 2 per second, reaching 1 in about 0.5 s, and may overshoot slightly,
			// for example 0.98 + 0.04 = 1.02.
			num = color5.a + Time.deltaTime * 2f;
			color = GetComponent<GUIText>().color;
			color.a = num;
			GetComponent<GUIText>().color = color;
			Color color8 = GetComponent<GUIText>().color;
			// blackText runs at twice the main alpha, so it reaches full opacity while the main
			// text is still at 0.5.
			num2 = color8.a * 2f;
			color2 = blackText.GetComponent<GUIText>().color;
			color2.a = num2;
			blackText.GetComponent<GUIText>().color = color2;
			Color color11 = GetComponent<GUIText>().color;
			if (!(color11.a < 1f))
			{
				fadeIn = false;
				// The hold runs on scaled time, so the fade-out waits while Time.timeScale is 0.
				StartCoroutine(waitForFadeOut());
			}
		}
		if (fadeOut)
		{
			Color color12 = GetComponent<GUIText>().color;
			num3 = color12.a - Time.deltaTime * 2f;
			color3 = GetComponent<GUIText>().color;
			color3.a = num3;
			GetComponent<GUIText>().color = color3;
			Color color15 = GetComponent<GUIText>().color;
			num4 = color15.a * 2f;
			color4 = blackText.GetComponent<GUIText>().color;
			color4.a = num4;
			blackText.GetComponent<GUIText>().color = color4;
			// Clearing inProgress only at alpha 0 or below is what re-opens savedGameFade.
			if (!(GetComponent<GUIText>().color.a > 0))
			{
				fadeOut = false;
				inProgress = false;
			}
		}
	}

	public virtual IEnumerator waitForFadeOut()
	{
		yield return new WaitForSeconds(2f);
		fadeOut = true;
	}

	public virtual void savedGameFade()
	{
		if (!inProgress)
		{
			fadeIn = true;
			inProgress = true;
		}
	}
}
