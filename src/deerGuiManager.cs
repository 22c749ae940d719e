/*
 * Drives the status HUD. Health, hunger and energy bars animate between their previous and new
 * values over about a fifth of a second each. Energy refills by one point per second while a
 * target is held. The hunger background pulses when hunger is empty, and this object's texture
 * shows experience progress. The update methods only record the new values and reset the timers,
 * and Update does the animating.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class deerGuiManager : MonoBehaviour {
	
	public GUITexture healthBar;
	public GUITexture hungerBar;
	public GUITexture energyBar;
	public GUITexture hungerBg;
	
	public Texture[] invTextures;
	
	/// <summary>
	/// All three stats use a 0 to 10 scale, and each bar's width is the value divided by 10.
	/// </summary>
	private float healthAmount = 10;
	private float hungerAmount = 10;
	private float energyAmount = 10;
	
	private float oldHealth;
	private float oldHunger;
	private float oldEnergy;
	
	/// <summary>
	/// Each timer runs from 0 to 1 as the lerp factor for its bar's animation. A value of 1 or more
	/// means the bar is settled.
	/// </summary>
	private float healthTime;
	private float hungerTime;
	private float energyTime;
	
	private int expAmount;
	
	private float energyCounter;
	
	private int saveNum;
	
	private GameObject target;
	
	private bool increase;
	private float flashAmount;
	
	// Use this for initialization
	public virtual void Start () 
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (target != null)
		{
			// Energy regenerates only while guiTarget has set a target. Once the counter reaches
			// one second, energy gains a single point through updateEnergy, which also starts the
			// bar animation.
			if (energyAmount < 10)
			{
				energyCounter += Time.deltaTime;
				if (energyCounter >= 1)
				{
					energyCounter = 0;
					updateEnergy(energyAmount + 1);
				}
			}
			else
			{
				energyAmount = 10;
			}
		}
		
		if (healthTime < 1)
		{
			// Multiplying by 5 makes the animation finish in about 0.2 seconds.
			healthTime += Time.deltaTime * 5;
			if (healthAmount >= 0)
			{
				float setAmount = Mathf.Lerp(oldHealth/10, healthAmount/10, healthTime);
				Vector3 setScale = healthBar.transform.localScale;
				setScale.x = setAmount;
				healthBar.transform.localScale = setScale;
				
				// Moving the bar by half its width keeps its left edge fixed at 0.215. For
				// example, health 5 gives scale 0.5 and x = 0.215 + 0.25 = 0.465.
				float setVal = 0.215f + healthBar.transform.localScale.x/2;
				Vector3 positionPos = healthBar.transform.localPosition;
				positionPos.x = setVal;
				healthBar.transform.localPosition = positionPos;
			}
		}
		
		if (hungerTime < 1)
		{
			hungerTime += Time.deltaTime * 5;
			if (hungerAmount >= 0)
			{
				float setAmount = Mathf.Lerp(oldHunger/10, hungerAmount/10, hungerTime);
				Vector3 setScale = hungerBar.transform.localScale;
				setScale.x = setAmount;
				hungerBar.transform.localScale = setScale;
				
				float setVal = 0.215f + hungerBar.transform.localScale.x/2;
				Vector3 positionPos = hungerBar.transform.localPosition;
				positionPos.x = setVal;
				hungerBar.transform.localPosition = positionPos;
			}
		}
		
		if (energyTime < 1)
		{
			energyTime += Time.deltaTime * 5;
			if (energyAmount >= 0)
			{
				float setAmount = Mathf.Lerp(oldEnergy/10, energyAmount/10, energyTime);
				Vector3 setScale = energyBar.transform.localScale;
				setScale.x = setAmount;
				energyBar.transform.localScale = setScale;
				
				float setVal = 0.215f + energyBar.transform.localScale.x/2;
				Vector3 positionPos = energyBar.transform.localPosition;
				positionPos.x = setVal;
				energyBar.transform.localPosition = positionPos;
			}
		}
		
		// While hunger is at zero, the green and blue channels swing between 0 and about 0.5, so
		// the background pulses toward red. Otherwise it rests at neutral grey.
		if (hungerAmount <= 0)
		{
			if (increase == true)
			{
				flashAmount += Time.deltaTime;
				hungerBg.GetComponent<GUITexture>().color = new Vector4(0.5f, flashAmount, flashAmount, 0.5f);
				if (flashAmount > 0.5f)
				{
					increase = false;
				}
			}
			else
			{
				flashAmount -= Time.deltaTime;
				hungerBg.GetComponent<GUITexture>().color = new Vector4(0.5f, flashAmount, flashAmount, 0.5f);
				if (flashAmount <= 0)
				{
					increase = true;
				}
			}
		}
		else
		{
			flashAmount = 0.5f;
			increase = false;
			hungerBg.GetComponent<GUITexture>().color = new Vector4(0.5f, flashAmount, flashAmount, 0.5f);
		}
	}
	
	public virtual void updateHealth (int health)
	{
		// Only health is clamped at zero here. Hunger and energy take whatever value they are
		// given.
		if (health < 0)
		{
			health = 0;
		}
		
		healthTime = 0;
		oldHealth = healthAmount;
		healthAmount = health;
	}
	
	public virtual void updateHunger (float hunger)
	{
		hungerTime = 0;
		oldHunger = hungerAmount;
		hungerAmount = hunger;
	}
	
	public virtual void updateEnergy (float energy)
	{
		energyTime = 0;
		oldEnergy = energyAmount;
		energyAmount = energy;
	}
	
	public virtual void updateExp (int exp)
	{
		// The stored deer type is raised by one so it can act as a multiplier of at least 1. Types
		// 4 and above skip the display entirely.
		int deerType = PlayerPrefs.GetInt("deerType" + saveNum);
		deerType++;
		if (deerType < 5)
		{
			expAmount = exp;
			// Each stage covers eleven points times the multiplier. For example, with stored type
			// 0 the multiplier is 1, so exp 15 falls in 12 to 22 and shows invTextures[1].
			if (expAmount >= 0 * deerType && 
				expAmount <= 11 * deerType)
			{
				GetComponent<GUITexture>().texture = invTextures[0];
			}
		
			if (expAmount >= 12 * deerType && 
				expAmount <= 22 * deerType)
			{
				GetComponent<GUITexture>().texture = invTextures[1];
			}
		
			if (expAmount >= 23 * deerType && 
				expAmount <= 33 * deerType)
			{
				GetComponent<GUITexture>().texture = invTextures[2];
			}
		
			if (expAmount >= 34 * deerType && 
				expAmount <= 44 * deerType)
			{
				GetComponent<GUITexture>().texture = invTextures[3];
			}
		
			if (expAmount >= 45 * deerType && 
				expAmount <= 55 * deerType)
			{
				GetComponent<GUITexture>().texture = invTextures[4];
			}
		
			if (expAmount >= 56 * deerType && 
				expAmount <= 66 * deerType)
			{
				GetComponent<GUITexture>().texture = invTextures[5];
			}
		
			if (expAmount >= 67 * deerType && 
				expAmount <= 77 * deerType)
			{
				GetComponent<GUITexture>().texture = invTextures[6];
			}
		
			if (expAmount >= 78 * deerType && 
				expAmount <= 88 * deerType)
			{
				GetComponent<GUITexture>().texture = invTextures[7];
			}
		
			if (expAmount >= 89 * deerType &&
				expAmount <= 99 * deerType)
			{
				GetComponent<GUITexture>().texture = invTextures[8];
			}
			
			// At 100 times the multiplier the last texture shows, then resetExp returns the
			// display to the first stage one second later.
			if (expAmount >= 100 * deerType)
			{
				GetComponent<GUITexture>().texture = invTextures[9];
				StartCoroutine(resetExp());
			}
		}
	}
	
	public virtual IEnumerator resetExp ()
	{
		// Zero lands in the first range, so the follow-up call shows invTextures[0].
		expAmount = 0;
		yield return new WaitForSeconds(1);
		updateExp(expAmount);
	}
	
	public virtual void guiTarget (GameObject other)
	{
		target = other;
	}
	
	public virtual void loseTarget ()
	{
		target = null;
	}
}
