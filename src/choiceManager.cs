/*
 * Runs the final deer-or-human choice. After an 8-second delay, the horizontal axis or the
 * left/right keys highlight one block and set controllerPos (1 deer, 2 human); jump or skill
 * confirms it. choseDeer or choseHuman then clears canChoose so only one choice goes through. It
 * broadcasts fade, particle and zoom messages to the human and camera objects. Two seconds later
 * it asks the fader to load the matching scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class choiceManager : MonoBehaviour
{
	public GameObject deerBlock;
	public GameObject humanBlock;
	public GameObject human;
	public GameObject cam;
	public GameObject fader;
	
	bool canChoose = false;
	bool canMoveLeft = true;
	bool canMoveRight = true;
	int controllerPos;
	int saveNum;
	
	public virtual IEnumerator Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		yield return new WaitForSeconds(8);
		canChoose = true;
	}
	
	public virtual void Update()
	{
		if(canChoose)
		{
			// canMoveLeft works as a latch: holding the stick left calls setupDeer once, and the
			// latch opens again only when the axis returns to zero or goes right.
			if(Input.GetAxis("p1horizontal") < 0 && canMoveLeft)
			{
				setupDeer();
			}
			if(Input.GetAxis("p1horizontal") >= 0)
			{
				canMoveLeft = true;
			}
			if(Input.GetAxis("p1horizontal") > 0 && canMoveRight)
			{
				setupHuman();
			}
			if(Input.GetAxis("p1horizontal") <= 0)
			{
				canMoveRight = true;
			}
			if(Input.GetButtonDown("key1left"))
			{
				setupDeer();
			}
			if(Input.GetButtonDown("key1right"))
			{
				setupHuman();
			}
			if(Input.GetButtonDown("p1jump") || Input.GetButtonDown("key1skill"))
			{
				// controllerPos starts at 0, so confirming before anything is highlighted does
				// nothing.
				if(controllerPos == 1)
				{
					StartCoroutine(choseDeer());
				}
				if(controllerPos == 2)
				{
					StartCoroutine(choseHuman());
				}
			}
		}
	}
	
	public virtual void setupDeer()
	{
		canMoveLeft = false;
		deerBlock.GetComponent<Renderer>().material.color = new Vector4(1,1,1,1);
		humanBlock.GetComponent<Renderer>().material.color = new Vector4(0,0,0,1);
		controllerPos = 1;
	}
	
	public virtual void setupHuman()
	{
		canMoveRight = false;
		deerBlock.GetComponent<Renderer>().material.color = new Vector4(0,0,0,1);
		humanBlock.GetComponent<Renderer>().material.color = new Vector4(1,1,1,1);
		controllerPos = 2;
	}
	
	public virtual IEnumerator choseDeer()
	{
		if(canChoose)
		{
			canChoose = false;
			// deerType is set to 5 for this save slot.
			PlayerPrefs.SetInt("deerType"+saveNum, 5);
			PlayerPrefs.SetInt("gameFinished"+saveNum, 1);
			human.BroadcastMessage("doCustomFade", SendMessageOptions.DontRequireReceiver);
			human.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			cam.BroadcastMessage("zoomDeer", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(2);
			fader.BroadcastMessage("loadDeer", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual IEnumerator choseHuman()
	{
		if(canChoose)
		{
			var chk = PlayerPrefs.GetInt("chooseHuman");
			if(chk == 0)
			{
				var achObj = GameObject.Find("achievementManager");
				if(achObj != null)
				{
					// Without DontRequireReceiver, SendMessage logs an error if nothing on the
					// object handles completedAchievement.
					achObj.SendMessage("completedAchievement", "chooseHuman");
				}
				// Set here as well, so the flag is recorded even when there is no
				// achievementManager object in the scene.
				PlayerPrefs.SetInt("chooseHuman", 1);
			}
			canChoose = false;
			human.BroadcastMessage("doCustomFade", SendMessageOptions.DontRequireReceiver);
			human.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			cam.BroadcastMessage("zoomHuman", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(2);
			fader.BroadcastMessage("loadHuman", SendMessageOptions.DontRequireReceiver);
		}
	}
}
