/// <summary>
/// Sets the fog end distance each frame. It starts at 120 and rises at 5 per second while at or
/// below fogMax. doDay sends it down to fogMin, 35 by default, which takes 17 seconds, and then it
/// climbs back.
/// </summary>
[System.Serializable]
public class morningFog : UnityEngine.MonoBehaviour
{
public float fogMin = 35f;
public float fogMax = 120f;

private bool addFog;
private bool removeFog = true;
private float fogAmount = 120f;

public void Start()
{

}
		
public void Update()
{
	if(addFog)
	{
		if(fogAmount >= fogMin)
		{
			fogAmount -= UnityEngine.Time.deltaTime * 5;
			
			if(fogAmount <= fogMin)
			{
				addFog = false;
				removeFog = true;
			}
		}
	}
	if(removeFog)
	{
		if(fogAmount <= fogMax)
		{
			fogAmount += UnityEngine.Time.deltaTime * 5;
		}
	}
	
	UnityEngine.RenderSettings.fogEndDistance = fogAmount;
}

public void doDay()
{
	addFog = true;
	removeFog = false;
}
}
