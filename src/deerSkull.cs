/*
 * Shows a GUI texture icon that fades in until alpha passes 0.5, then glides toward a fixed screen
 * point two seconds after starting. It displays a count stored in PlayerPrefs, and it fades out
 * and destroys itself when glowEyes finds that count at zero. Start reads the save slot number
 * first, because updateAmount and glowEyes both build their PlayerPrefs key from it. Start also
 * attaches a particle effect to the object named Player. updateAmount unlocks a one-time
 * achievement once the count reaches ten.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class deerSkull : MonoBehaviour 
{

	public Texture offTxtr;
	public Texture onTxtr;
	public GameObject skullParticle;
	public GUIText amountText;

	private float goTime;
	private bool canMove;

	private bool fadeIn = true;
	private bool fadeOut = false;

	private int amount;
	private int saveNum;

	IEnumerator Start () 
	{
		saveNum = PlayerPrefs.GetInt("saveNum");

		updateAmount();


		GameObject player = GameObject.Find("Player");
		GameObject ptc =  (GameObject) Instantiate(skullParticle, player.transform.position, Quaternion.Euler(0,0,0));
		ptc.transform.parent = player.transform;


		yield return new WaitForSeconds(2);
		canMove = true;
	}



	public void Update ()
	{
		if(fadeIn)
		{
			float alpha = GetComponent<GUITexture>().color.a + Time.deltaTime / 2;
			Color change = GetComponent<GUITexture>().color;
			change.a = alpha;
			GetComponent<GUITexture>().color = change;

			if(GetComponent<GUITexture>().color.a > 0.5f)
			{
				fadeIn = false;
			}
		}

		if(fadeOut)
		{
			float alpha = GetComponent<GUITexture>().color.a - Time.deltaTime / 2;
			Color change = GetComponent<GUITexture>().color;
			change.a = alpha;
			GetComponent<GUITexture>().color = change;

			if(GetComponent<GUITexture>().color.a < 0)
			{
				Destroy(gameObject);
			}
		}
	
	
		if(canMove)
		{
			// goTime grows by a quarter per second but is used as the Lerp factor from the current
			// position, so the motion eases out. For example, at goTime 0.25 each frame covers a
			// quarter of the remaining distance. From goTime 1, after four seconds, the icon sits
			// exactly on the target.
			goTime += Time.deltaTime / 4;
			transform.position = Vector3.Lerp(transform.position, new Vector3(0.06f,0.1f,-10), goTime);
		}
	}
	
	public void quickMove ()
	{
		canMove = true;
	}	
	
	public IEnumerator glowEyes ()
	{
		canMove = false;
		GetComponent<GUITexture>().texture = onTxtr;
		yield return new WaitForSeconds(1);

		// Reads the stored count again after the wait instead of using the cached amount.
		var checkAmount = PlayerPrefs.GetInt("lifeEssence" + saveNum);
		if(checkAmount <= 0)
		{
			fadeOut = true;
		}
		else
		{
			GetComponent<GUITexture>().texture = offTxtr;
		}

	}
	
	public void updateAmount ()
	{
		amount = PlayerPrefs.GetInt("lifeEssence" + saveNum);
		// A count of one or less hides the text, so a single unit shows only the icon.
		if(amount > 1)
		{
			amountText.text = amount.ToString();
			amountText.enabled = true;

			if(amount >= 10)
			{
				checkAchieve();
			}
		}
		else
		{
			amountText.enabled = false;
		}
	}
	
	public void checkAchieve ()
	{
		var skullmaster = PlayerPrefs.GetInt("oneUpper");	
		// The flag is written after the message, so the achievement is sent only while oneUpper is
		// still 0.
		if(skullmaster == 0)
		{
			var achieved = GameObject.Find("achievementManager");
			if(achieved != null)
			{
				achieved.SendMessage("completedAchievement", "oneUpper");				
			}
			PlayerPrefs.SetInt("oneUpper", 1);
		}
	}
}
