using UnityEngine;

/// <summary>
/// The day and night clock. It advances the saved hour "startTime" + slot through the 24 hours,
/// sends doNight to the sky objects once the hour passes 0.55 of the day (13.2 hours, where the
/// shadows and sky lights put the turn) and doDay when a new day begins at hour 0, and adds a
/// day to the day counter at each new day.
/// </summary>
[System.Serializable]
public class dayNightManager : MonoBehaviour
{
	// Seconds of play in a whole day, one minute a game hour.
	public float dayLength = 1440f;
	// The sun, moon, stars, shadow and sky lights and morning fog, each with its children.
	public GameObject[] skyObjects;
	public dayGUIFader dayCounter;

	private float curHour;
	private bool isNight;
	private int saveNum;

	public virtual void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		curHour = PlayerPrefs.GetFloat("startTime" + saveNum);
		// The sky objects set themselves from the save, so only a later turn is sent.
		isNight = curHour / 24 > 0.55f;
	}

	public virtual void Update()
	{
		// Scaled time, so the clock stands still while the game is paused.
		curHour += Time.deltaTime * 24 / dayLength;
		if (!isNight && curHour / 24 > 0.55f)
		{
			isNight = true;
			sendToSky("doNight");
		}
		if (curHour >= 24)
		{
			curHour -= 24;
			isNight = false;
			sendToSky("doDay");
			dayCounter.addDay();
		}
		PlayerPrefs.SetFloat("startTime" + saveNum, curHour);
	}

	private void sendToSky(string message)
	{
		for (int i = 0; i < skyObjects.Length; i++)
		{
			skyObjects[i].BroadcastMessage(message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
