/*
 * Waits for loadDeer or loadHuman, then fades its GUITexture up. At half opacity it loads
 * mainLevel or endgrave.
 */
using UnityEngine;

[System.Serializable]
public class chooseFader : MonoBehaviour
{
	bool choseDeer;
	bool choseHuman;
	bool fade;
	int saveNum;
	
	public virtual void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
	}
	
	public virtual void Update()
	{
		if(fade)
		{
			float a = GetComponent<GUITexture>().color.a;
			// Alpha rises by 0.2 per second, so going from 0 to 0.5 takes 2.5 seconds.
			a += Time.deltaTime/5;
			var color = GetComponent<GUITexture>().color;
			color.a = a;
			GetComponent<GUITexture>().color = color;
			if(GetComponent<GUITexture>().color.a >= .5f)
			{
				fade = false;
				if(choseDeer)
				{
					Application.LoadLevel("mainLevel");
				}
				if(choseHuman)
				{
					Application.LoadLevel("endgrave");
				}
			}
		}
	}
	
	public virtual void loadDeer()
	{
		choseDeer = true;
		fade = true;
	}
	
	public virtual void loadHuman()
	{
		// The human choice is stored for this save slot before the fade starts.
		PlayerPrefs.SetInt("choseHuman"+saveNum, 1);
		choseHuman = true;
		fade = true;
	}
}
