/*
 * Shows the day counter for the current save slot. addDay increments the count, stores it, and
 * fades the text in together with a shadow text. It then holds for two seconds, fades both out,
 * and later checks the fifty-day achievement. Fade state lives in the fadeIn and fadeOut flags,
 * which Update polls.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class dayGUIFader : MonoBehaviour {
	
	public GUIText blackText;
	
	private bool fadeIn;
	private bool fadeOut;
	
	private int dayAmount;
	
	private int saveNum;

	// Use this for initialization
	public virtual void Start () 
	{
		// Day counts are stored per save slot under "days" plus the slot number.
		saveNum = PlayerPrefs.GetInt("saveNum");
		dayAmount = PlayerPrefs.GetInt("days" + saveNum);
		
		// Both texts start fully transparent, so nothing shows until addDay triggers a fade-in.
		float newAmount = 0;
	
		Color c = GetComponent<GUIText>().color;
		c.a = newAmount;
		GetComponent<GUIText>().color = c;
		
		float shadeAmount = 0;
	
		Color d = blackText.color;
		d.a = shadeAmount;
		blackText.color = d;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (fadeIn == true)
		{
			// A full fade takes about three seconds at one third of an alpha unit per second.
			float newAmount = GetComponent<GUIText>().color.a + Time.deltaTime/3;
			
			Color c = GetComponent<GUIText>().color;
			c.a = newAmount;
			GetComponent<GUIText>().color = c;
			
			// The shadow text's alpha is always a third of the main text's alpha, so it tops out
			// at about 0.33. For example, main alpha 0.9 gives shadow alpha 0.3.
			float shadeAmount = GetComponent<GUIText>().color.a/3;
			
			Color d = blackText.GetComponent<GUIText>().color;
			d.a = shadeAmount;
			blackText.GetComponent<GUIText>().color = d;
			
			if (GetComponent<GUIText>().color.a >= 1)
			{
				fadeIn = false;
				// Fade-in stops at full alpha, and the coroutine starts fade-out after a
				// two-second hold.
				StartCoroutine(waitForFadeOut());
			}
		}
		if (fadeOut == true)
		{
			float newAmount = GetComponent<GUIText>().color.a - Time.deltaTime/3;
			
			Color c = GetComponent<GUIText>().color;
			c.a = newAmount;
			GetComponent<GUIText>().color = c;
			
			float shadeAmount = GetComponent<GUIText>().color.a/3;
			
			Color d = blackText.GetComponent<GUIText>().color;
			d.a = shadeAmount;
			blackText.GetComponent<GUIText>().color = d;
			
			if (GetComponent<GUIText>().color.a <= 0)
			{
				fadeOut = false;
			}
		}
	}
	
	public virtual void addDay ()
	{
		dayAmount++;
		PlayerPrefs.SetInt("days" + saveNum, dayAmount);
		GetComponent<GUIText>().text = "Day " + dayAmount;
		blackText.text = GetComponent<GUIText>().text;
		
		fadeIn = true;
		
		GameObject achObj = GameObject.Find("achievementManager");
		if (achObj != null)
		{
			// This goes to the achievement object immediately, while the survivalist check below
			// waits two seconds.
			achObj.SendMessage("checkDaysAchieve", SendMessageOptions.DontRequireReceiver);
		}
		
		StartCoroutine(checkDayAchieve());
	}
	
	public virtual IEnumerator waitForFadeOut ()
	{
		yield return new WaitForSeconds(2);
		fadeOut = true;
	}
	
	public virtual IEnumerator checkDayAchieve ()
	{
		yield return new WaitForSeconds(2);
		// The achievement is granted only once, only in game mode 0 of this slot, and only when
		// the count reaches 50 or more. The flag is then stored so later days skip the check.
		int checkAchieve = PlayerPrefs.GetInt("survivalist");
		if (checkAchieve == 0)
		{
			int checkMode = PlayerPrefs.GetInt("gameMode" + saveNum);
			if (checkMode == 0)
			{
				if (dayAmount >= 50)
				{
					GameObject achObj = GameObject.Find("achievementManager");
					if (achObj != null)
					{
						achObj.SendMessage("completedAchievement", "survivalist");
					}
					PlayerPrefs.SetInt("survivalist", 1);
				}		
			}
		}
	}
}
