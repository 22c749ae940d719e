/*
 * Drives a directional shadow light between a day pose and a night pose. Start turns off the light
 * and this component on quality levels below 2. It then picks day or night from the save slot's
 * start hour and snaps rotation, color and intensity to it. doDay and doNight reset goTime and
 * start a blend that Update advances, lerping x rotation, color and intensity toward the target.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class shadowAnimator : MonoBehaviour
{
	

	public float speed = 30f;
	public float max = 75f;
	public float min;
	public  float dayIntensity = 0.25f;
	public float nightIntensity = 0.4f;
	
	private bool doingDay;
	private bool doingNight;
	private float dayDir;
	private float nightDir;
	private float currentDir;
	private Vector4 currentColor;
	private float goTime;
	private Vector4 dayColor;
	private Vector4 nightColor;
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
		dayDir = max;
		nightDir = min;
		dayColor = new Vector4(0.95f, 0.65f, 0.41f, 1);
		nightColor = new Vector4(0.43f, 0.47f, 0.64f, 1);
		// startTime is in hours, so dividing by 24 gives a day fraction: 12 gives 0.5 (day) and 14
		// about 0.58 (night).
		float curHour = PlayerPrefs.GetFloat("startTime" + saveNum) / 24;
		if (curHour <= 0.55f)
		{
			GetComponent<Light>().color = dayColor;
			currentColor = dayColor;
			GetComponent<Light>().intensity = dayIntensity;
			Vector3 dayAngles = transform.eulerAngles;
			dayAngles.x = dayDir;
			transform.eulerAngles = dayAngles;
			transform.rotation = Quaternion.Euler(dayDir, 180, 180);
		}
		if (curHour > 0.55f)
		{
			GetComponent<Light>().color = nightColor;
			currentColor = nightColor;
			GetComponent<Light>().intensity = nightIntensity;
			Vector3 nightAngles = transform.eulerAngles;
			nightAngles.x = nightDir;
			transform.eulerAngles = nightAngles;
			transform.rotation = Quaternion.Euler(nightDir, 180, 180);
		}
	}

	public virtual void Update()
	{
		if (doingDay)
		{
			// goTime reaches 1 after speed seconds (30 by default). The lerps clamp t, so the
			// light then holds the target values while Update keeps writing them.
			goTime += Time.deltaTime / speed;
			transform.rotation = Quaternion.Euler(Mathf.LerpAngle(currentDir, dayDir, goTime), 180, 180);
			GetComponent<Light>().color = Vector4.Lerp(currentColor, dayColor, goTime);
			GetComponent<Light>().intensity = Mathf.Lerp(nightIntensity, dayIntensity, goTime);
		}
		if (doingNight)
		{
			goTime += Time.deltaTime / speed;
			transform.rotation = Quaternion.Euler(Mathf.LerpAngle(currentDir, nightDir, goTime), 180, 180);
			GetComponent<Light>().color = Vector4.Lerp(currentColor, nightColor, goTime);
			GetComponent<Light>().intensity = Mathf.Lerp(dayIntensity, nightIntensity, goTime);
		}
	}

	public virtual void doDay()
	{
		doingDay = true;
		doingNight = false;
		// The angle blend always starts from the night angle, while the color starts from what the
		// light shows now.
		currentDir = nightDir;
		currentColor = GetComponent<Light>().color;
		goTime = 0;
	}

	public virtual void doNight()
	{
		doingNight = true;
		doingDay = false;
		currentDir = dayDir;
		currentColor = GetComponent<Light>().color;
		goTime = 0;
	}
}
