/// <summary>
/// Runs a learn point tied to a save slot. While increase keeps it active, Update fills a counter
/// at 3 per second and steps through six textures. At 6 the counter triggers doLearn, which teaches
/// the power of the first true elder flag unless the slot already owns it. learnedSkill writes that
/// power and the quest progress to PlayerPrefs under keys ending in the slot number read in Start.
/// It also shows an on-screen notice, grants addPower and refreshes the GUI. After isFinished is
/// set, Update, increase and decrease do nothing.
/// </summary>
[System.Serializable]
public class learnElder : UnityEngine.MonoBehaviour
{
/// <summary>
/// Only the first true flag among these four is learned, and doLearn refuses if any true flag's
/// power is already saved.
/// </summary>
public bool firstElder;
public bool secondElder;
public bool thirdElder;
public bool fourthElder;
public int questId;
public int questStage;
/// <summary>
/// Needs at least six frames: frame k shows while counter is between k and k+1.
/// </summary>
public UnityEngine.Texture[] textures;
public UnityEngine.GameObject lightRay;
public UnityEngine.GUIText learnText;
public UnityEngine.GUITexture learnGUI;
public UnityEngine.AudioClip heartSound;
private bool isActivated;
private bool isFinished;
private float counter;
private UnityEngine.GameObject target;
private int saveNum;
public void Start()
{
		// Calling decrease here starts the effect hidden, inactive and with the counter at zero.
		saveNum = UnityEngine.PlayerPrefs.GetInt("saveNum");
		decrease();
		
	
}

public void Update()
{
	
		if(isFinished == false)
		{
			// Pins the effect to z = -0.5 and gives it an x scale of ±0.25 matching the sign of
			// the parent's x scale; needs a parent.
			float testZAxis = -0.5f;
			UnityEngine.Vector3 testPos = transform.position;
			testPos.z = testZAxis;
			transform.position = testPos;
			
			if(transform.parent.localScale.x < 0)
			{
				float negFace = -0.25f;
				UnityEngine.Vector3 testSca = transform.localScale;
				testSca.x = negFace;
				transform.localScale = testSca;
			}
			else
			{
				float posFace = 0.25f;
				UnityEngine.Vector3 tesSca = transform.localScale;
				tesSca.x = posFace;
				transform.localScale = tesSca;
			}
			
			if(isActivated == true)
			{
				// At 3 per second, a held activation reaches 6 in two seconds; otherwise the
				// counter falls at 1 per second and clamps at 0.
				counter += UnityEngine.Time.deltaTime * 3;
			}
			else
			{
				counter -= UnityEngine.Time.deltaTime;
				
				if(counter < 0)
				{
					counter = 0;
				}
			}
			
			
			// Bounds are exclusive, so when counter is exactly an integer such as 1.0, no band
			// matches and the last texture stays.
			if(counter > 0 && counter < 1)
			{
				if(GetComponent<UnityEngine.Renderer>().material.mainTexture != textures[0])
				{
					GetComponent<UnityEngine.Renderer>().material.mainTexture = textures[0];
				}
			}
				
			if(counter > 1 && counter < 2)
			{
				if(GetComponent<UnityEngine.Renderer>().material.mainTexture != textures[1])
				{
					GetComponent<UnityEngine.Renderer>().material.mainTexture = textures[1];
				}
			}
			
			if(counter > 2 && counter < 3)
			{
				if(GetComponent<UnityEngine.Renderer>().material.mainTexture != textures[2])
				{
					GetComponent<UnityEngine.Renderer>().material.mainTexture = textures[2];
				}
			}
			
			if(counter > 3 && counter < 4)
			{
				if(GetComponent<UnityEngine.Renderer>().material.mainTexture != textures[3])
				{
					GetComponent<UnityEngine.Renderer>().material.mainTexture = textures[3];
				}
			}
			
			if(counter > 4 && counter < 5)
			{	
				if(GetComponent<UnityEngine.Renderer>().material.mainTexture != textures[4])
				{
					GetComponent<UnityEngine.Renderer>().material.mainTexture = textures[4];
				}
			}
			
			if(counter > 5 && counter < 6)
			{
				if(GetComponent<UnityEngine.Renderer>().material.mainTexture != textures[5])
				{	
					GetComponent<UnityEngine.Renderer>().material.mainTexture = textures[5];
				}
			}
			
			// Completing here calls doLearn directly, with no network RPC; a skill already saved
			// for this slot is not learned again.
			if(counter > 6)
			{
				doLearn();
				GetComponent<UnityEngine.ParticleSystem>().Stop();
				GetComponent<UnityEngine.Renderer>().enabled = false;
				isFinished = true;
			}
		}
}

public void increase()
{
	if(!isFinished)
	{
		isActivated = true;
		GetComponent<UnityEngine.ParticleSystem>().Play();
		GetComponent<UnityEngine.Renderer>().enabled = true;
		GetComponent<UnityEngine.AudioSource>().PlayOneShot(heartSound);
	}
}


public void decrease()
{
	if(!isFinished)
	{
		isActivated = false;
		GetComponent<UnityEngine.ParticleSystem>().Stop();
		GetComponent<UnityEngine.Renderer>().enabled = false;
		counter = 0;
		}
}

public void playerTarget(UnityEngine.GameObject tg)
{
	target = tg;
}

[UnityEngine.RPC]
public void doLearn()
{
	// With saveNum 2 and firstElder set, this reads jumpPower2; any true flag already at 1 blocks
	// the whole learn.
	bool useLearn = true;
		
	if(firstElder && UnityEngine.PlayerPrefs.GetInt("jumpPower" + saveNum) == 1)
	{
		useLearn = false;
	}
	
	if(secondElder && UnityEngine.PlayerPrefs.GetInt("dashPower" + saveNum) == 1)
	{
		useLearn = false;
	}
	
	if(thirdElder && UnityEngine.PlayerPrefs.GetInt("razorPower" + saveNum) == 1)
	{
		useLearn = false;
	}
	
	if(fourthElder && UnityEngine.PlayerPrefs.GetInt("antlerPower" + saveNum) == 1)
	{
		useLearn = false;
	}
	
	if(useLearn)
	{
		Instantiate(lightRay, transform.position, UnityEngine.Quaternion.Euler(90,0,0));
		
		learnedSkill();
		GetComponent<UnityEngine.ParticleSystem>().Stop();
		GetComponent<UnityEngine.Renderer>().enabled = false;
		isFinished = true;
	}
}

public void learnedSkill()
{
		UnityEngine.PlayerPrefs.SetInt("questNum" + saveNum, questId);
		UnityEngine.PlayerPrefs.SetInt("questStage" + saveNum, questStage);

		bool isDone = false;
		// Notifies parent objects; DontRequireReceiver keeps this silent when none has a finished
		// method.
		SendMessageUpwards("finished", UnityEngine.SendMessageOptions.DontRequireReceiver);
		
		UnityEngine.GameObject isGUI = UnityEngine.GameObject.Find("001 - Camera/Gameplay Camera");
		UnityEngine.Vector3 temp = isGUI.GetComponent<UnityEngine.Camera>().WorldToScreenPoint(transform.position);
		// Pixel position over screen size gives the 0–1 coordinates GUITexture uses: 960,540 on a
		// 1920×1080 screen becomes 0.5, 0.5.
		temp.x = temp.x / UnityEngine.Screen.width;
		temp.y = temp.y / UnityEngine.Screen.height;
		temp.z = 0;
		Instantiate(learnGUI, temp, UnityEngine.Quaternion.Euler(0,0,0));
		
		UnityEngine.GUIText hold = Instantiate(learnText, new UnityEngine.Vector3(0.5f, 0.15f, 0), UnityEngine.Quaternion.Euler(0,0,0)) as UnityEngine.GUIText;
	
		
		// isDone makes the checks exclusive, so if several flags are true only the earliest one is
		// saved and shown.
		if(firstElder && !isDone)
		{
			hold.GetComponent<UnityEngine.GUIText>().text = "已学习二段跳";
			UnityEngine.PlayerPrefs.SetInt("jumpPower" + saveNum, 1);
			isDone = true;
		}
		
		if(secondElder && !isDone)
		{
			hold.GetComponent<UnityEngine.GUIText>().text = "已学习冲撞";
			UnityEngine.PlayerPrefs.SetInt("dashPower" + saveNum, 1);
			isDone = true;
		}
		
		if(thirdElder && !isDone)
		{
			hold.GetComponent<UnityEngine.GUIText>().text = "已学习剃刮之蹄";
			UnityEngine.PlayerPrefs.SetInt("razorPower" + saveNum, 1);
			isDone = true;
		}
		
		if(fourthElder && !isDone)
		{
			hold.GetComponent<UnityEngine.GUIText>().text = "已学习穿刺之角";
			UnityEngine.PlayerPrefs.SetInt("antlerPower" + saveNum, 1);
			isDone = true;
		}
		
		// When networked, every object tagged Player gets a buffered addPower RPC, which peers
		// joining later also receive; each needs a NetworkView.
		if(UnityEngine.Network.isServer || UnityEngine.Network.isClient)
		{
			UnityEngine.GameObject[] playerList = UnityEngine.GameObject.FindGameObjectsWithTag("Player");
			
			for(int i = 0; i < playerList.Length; i++)
			{
				playerList[i].GetComponent<UnityEngine.NetworkView>().RPC("addPower", UnityEngine.RPCMode.AllBuffered);
			}
		}
		else
		{
			// Offline only the stored target is told, so playerTarget must have run first.
			target.SendMessage("addPower", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		
		// Lets every component under the object named GUI refresh its skill display; that object
		// must exist.
		UnityEngine.GameObject hold2 = UnityEngine.GameObject.Find("GUI");
		hold2.BroadcastMessage("updateSkills", UnityEngine.SendMessageOptions.DontRequireReceiver);
}

/// <summary>
/// Sends finished upward without teaching anything or setting isFinished.
/// </summary>
public void alreadyUsed()
{
	SendMessageUpwards("finished", UnityEngine.SendMessageOptions.DontRequireReceiver);
}

}
