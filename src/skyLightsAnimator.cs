/*
 * Fades a sun or moon light for day and night. The sun sits at intensity 2.5 by day and 0 by
 * night, the moon at 0 by day and 1.5 by night. Start picks the state from the save slot's start
 * hour. doDay or doNight then blend from the current intensity, and Update completes the blend
 * over speed seconds.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class skyLightsAnimator : MonoBehaviour
{
	

	public  bool sun;
	public  bool moon;
	public float speed = 40f;
	
	private bool apply;
	private float currentIntensity;
	private float goalIntensity;
	private float goTime;
	private int saveNum;
	
	public virtual void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
        int quality = QualitySettings.GetQualityLevel();
		if (quality < 2)
		{
			GetComponent<Light>().enabled = false;
			enabled = false;

		}
		float curHour = PlayerPrefs.GetFloat("startTime" + saveNum) / 24;
		if (curHour < 0.55f)
		{
			if (sun)
			{
				GetComponent<Light>().intensity = 2.5f;
			}
			if (moon)
			{
				GetComponent<Light>().intensity = 0;
			}
		}
		// A day fraction of exactly 0.55 matches neither branch, so the light keeps its scene
		// intensity.
		if (curHour > 0.55f)
		{
			if (sun)
			{
				GetComponent<Light>().intensity = 0;
			}
			if (moon)
			{
				GetComponent<Light>().intensity = 1.5f;
			}
		}
		currentIntensity = GetComponent<Light>().intensity;
	}

	public virtual void Update()
	{
		if (apply)
		{
			goTime += Time.deltaTime / speed;
			GetComponent<Light>().intensity = Mathf.Lerp(currentIntensity, goalIntensity, goTime);
		}
	}

	public virtual void doDay()
	{
		if (sun)
		{
			goalIntensity = 2.5f;
		}
		if (moon)
		{
			goalIntensity = 0;
		}
		apply = true;
		currentIntensity = GetComponent<Light>().intensity;
		goTime = 0;
	}

	public virtual void doNight()
	{
		if (sun)
		{
			goalIntensity = 0;
		}
		if (moon)
		{
			goalIntensity = 1.5f;
		}
		apply = true;
		currentIntensity = GetComponent<Light>().intensity;
		goTime = 0;
	}
}
