/// <summary>
/// Runs a learn point whose completion is shared over the network. Holding increase fills a counter
/// at 3 per second through six textures. Past 6, Update runs doLearn as a buffered RPC on every
/// peer when connected, or calls it directly offline, and sets isFinished so charging stops for
/// good. doLearn spawns the light ray, hides the effect and, unless the slot already owns it,
/// learns the first true elder flag's power into PlayerPrefs. learnedSkill shows the notice, grants
/// addPower and refreshes the GUI, without storing quest progress.
/// </summary>
[System.Serializable]
public class learnSkill : UnityEngine.MonoBehaviour
{
/// <summary>
/// doLearn skips the learn if any true flag's power is already saved; learnedSkill grants only the
/// first true one.
/// </summary>
public bool firstElder;
public bool secondElder;
public bool thirdElder;
public bool fourthElder;

/// <summary>
/// Indexes 0 to 5 are read, one per unit of counter.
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
		saveNum = UnityEngine.PlayerPrefs.GetInt("saveNum");
		decrease();	
	
}

public void Update()
{
		if(isFinished == false)
		{
			float testZAxis = -0.5f;
			UnityEngine.Vector3 testPos = transform.position;
			testPos.z = testZAxis;
			transform.position = testPos;
			
			// Keeps the effect at z = -0.5 with an x scale of ±0.25 following the sign of the
			// parent's x scale; needs a parent transform.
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
				// Three units per second means two seconds of activation reach 6; otherwise the
				// counter drains one unit per second down to 0.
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
			
			
			// Each band is open at both ends, so a counter of exactly 3.0 leaves the current
			// texture in place.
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
			
			if(counter > 6)
			{
				if(UnityEngine.Network.isServer || UnityEngine.Network.isClient)
				{
					// AllBuffered runs doLearn on every peer, this one included, and replays it to
					// peers connecting later; each checks its own saved powers.
					GetComponent<UnityEngine.NetworkView>().RPC("doLearn", UnityEngine.RPCMode.AllBuffered);
				}
				else
				{
					doLearn();
				}
				
				// Set even when doLearn declined, so the point cannot charge again.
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
	// These first steps run on every call, whether or not the skill is new.
	Instantiate(lightRay, transform.position, UnityEngine.Quaternion.Euler(90,0,0));
	
	GetComponent<UnityEngine.ParticleSystem>().Stop();
	GetComponent<UnityEngine.Renderer>().enabled = false;
	
	bool useLearn = true;
		
	if(firstElder && UnityEngine.PlayerPrefs.GetInt("jumpPower" + saveNum) == 1)
	{
		useLearn = false;
	}
	
	if(secondElder && UnityEngine.PlayerPrefs.GetInt("dashPower" + saveNum) == 1)
	{
		useLearn = false;
	}
	
	// With saveNum 1 and thirdElder set, this reads razorPower1; a stored 1 blocks the learn.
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
		
		bool isDone = false;
		SendMessageUpwards("finished", UnityEngine.SendMessageOptions.DontRequireReceiver);
		
		UnityEngine.GameObject isGUI = UnityEngine.GameObject.Find("001 - Camera/Gameplay Camera");
		// Screen pixels divided by screen size give the 0–1 range GUITexture expects: 480,270 on a
		// 960×540 screen gives 0.5, 0.5.
		UnityEngine.Vector3 temp = isGUI.GetComponent<UnityEngine.Camera>().WorldToScreenPoint(transform.position);
		temp.x = temp.x / UnityEngine.Screen.width;
		temp.y = temp.y / UnityEngine.Screen.height;
		temp.z = 0;
		Instantiate(learnGUI, temp, UnityEngine.Quaternion.Euler(0,0,0));
		
		UnityEngine.GUIText hold = Instantiate(learnText, new UnityEngine.Vector3(0.5f, 0.15f, 0), UnityEngine.Quaternion.Euler(0,0,0)) as UnityEngine.GUIText;
	
		
		// isDone lets only the earliest true flag set the text and save its power.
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
		
		// Online, each Player-tagged object's NetworkView gets a buffered addPower RPC; offline
		// only the stored target does, so playerTarget must have run.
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
			target.SendMessage("addPower", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		
		// Asks everything under the object named GUI to refresh its skill display.
		UnityEngine.GameObject hold2 = UnityEngine.GameObject.Find("GUI");
		hold2.BroadcastMessage("updateSkills", UnityEngine.SendMessageOptions.DontRequireReceiver);
}

public void alreadyUsed()
{
	SendMessageUpwards("finished", UnityEngine.SendMessageOptions.DontRequireReceiver);
}
}
