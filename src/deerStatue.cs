/*
 * Grants a power when a player stays at the statue for more than two seconds, and records it in
 * per-save PlayerPrefs ranks. Start disables statues whose power is already covered by a saved
 * rank. Trigger callbacks start and reset the charge, and Update completes it. updatePowers,
 * called directly offline or as an RPC when networked, writes the rank, shows the power GUI, saves
 * position in game mode 1, and may award an achievement.
 */
using System;
using UnityEngine;

[Serializable]
public class deerStatue : MonoBehaviour
{
	public string statuePower;

	public Material offMat;

	public Material onMat;

	public GameObject chargeParticle;

	public GameObject addPowerGUI;

	public bool eyesActive;

	private bool canUse;

	private bool isActivating;

	private float activateCounter;

	private int saveNum;

	public deerStatue()
	{
		canUse = true;
	}

	public virtual void Start()
	{
		// saveNum selects the save slot, and every rank and progress key is suffixed with it.
		saveNum = PlayerPrefs.GetInt("saveNum");
		int darkRank = PlayerPrefs.GetInt("darkPowerRank" + saveNum);
		int lightRank = PlayerPrefs.GetInt("lightPowerRank" + saveNum);
		// fire through lightning map to dark ranks 1 to 5, and light through tame map to light
		// ranks 1 to 5. A statue is spent once its rank is reached, so with a dark rank of 2 both
		// the fire and ice statues are spent.
		if ((statuePower == "fire" && darkRank >= 1)
			|| (statuePower == "ice" && darkRank >= 2)
			|| (statuePower == "hailstorm" && darkRank >= 3)
			|| (statuePower == "fireshield" && darkRank >= 4)
			|| (statuePower == "lightning" && darkRank >= 5)
			|| (statuePower == "light" && lightRank >= 1)
			|| (statuePower == "vine" && lightRank >= 2)
			|| (statuePower == "teleport" && lightRank >= 3)
			|| (statuePower == "divine" && lightRank >= 4)
			|| (statuePower == "tame" && lightRank >= 5))
		{
			canUse = false;
		}
		if (!eyesActive)
		{
			GetComponent<Renderer>().material = offMat;
		}
		else
		{
			GetComponent<Renderer>().material = onMat;
		}
		chargeParticle.GetComponent<ParticleSystem>().Stop();
	}

	public virtual void Update()
	{
		if (canUse && isActivating)
		{
			activateCounter += Time.deltaTime;
			// The counter grows only while a Player or invisible collider stays inside.
			// OnTriggerExit resets it to 0, so the two seconds must be continuous.
			if (activateCounter > 2f)
			{
				GetComponent<Renderer>().material = onMat;
				chargeParticle.GetComponent<ParticleSystem>().Stop();
				GameObject.Find("001 - Camera/Gameplay Camera").SendMessage("startShaking", 2f, SendMessageOptions.DontRequireReceiver);
				canUse = false;
				if (!Network.isServer && !Network.isClient)
				{
					updatePowers();
				}
				else
				{
					// RPCMode.All also runs updatePowers on the sender, so every peer writes the
					// rank to its own PlayerPrefs.
					GetComponent<NetworkView>().RPC("updatePowers", RPCMode.All);
				}
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if ((other.tag == "Player" && canUse) || (other.tag == "invisible" && canUse))
		{
			isActivating = true;
			chargeParticle.GetComponent<ParticleSystem>().Play();
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			isActivating = false;
			chargeParticle.GetComponent<ParticleSystem>().Stop();
			activateCounter = 0f;
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "Enemy")
		{
			other.SendMessage("gotHit", 100, SendMessageOptions.DontRequireReceiver);
		}
	}

	[RPC]
	public virtual void updatePowers()
	{
		int powerIndex = 0;
		canUse = false;
		if (statuePower != null)
		{
			int darkRank = PlayerPrefs.GetInt("darkPowerRank" + saveNum);
			int lightRank = PlayerPrefs.GetInt("lightPowerRank" + saveNum);
			// The first-power tutorial shows only while both ranks are still 0 and a tutorialBox
			// object exists. The flag is written only when the box is found.
			if (darkRank == 0 && lightRank == 0)
			{
				int firstPower = PlayerPrefs.GetInt("firstPower" + saveNum);
				if (firstPower == 0)
				{
					GameObject tutorialBox = GameObject.Find("tutorialBox");
					if (tutorialBox != null)
					{
						tutorialBox.BroadcastMessage("setTutorial", new Vector2(9f, 4f), SendMessageOptions.DontRequireReceiver);
						PlayerPrefs.SetInt("firstPower" + saveNum, 1);
					}
				}
			}
			// Ranks are written as absolute values rather than incremented, so granting fire sets
			// the dark rank to 1.
			if (statuePower == "fire")
			{
				powerIndex = 1;
				PlayerPrefs.SetInt("darkPowerRank" + saveNum, 1);
				print("got fire");
			}
			if (statuePower == "ice")
			{
				powerIndex = 2;
				PlayerPrefs.SetInt("darkPowerRank" + saveNum, 2);
				print("got ice");
			}
			if (statuePower == "hailstorm")
			{
				powerIndex = 3;
				PlayerPrefs.SetInt("darkPowerRank" + saveNum, 3);
				print("got hail");
			}
			if (statuePower == "fireshield")
			{
				powerIndex = 4;
				PlayerPrefs.SetInt("darkPowerRank" + saveNum, 4);
				print("got shield");
			}
			if (statuePower == "lightning")
			{
				powerIndex = 5;
				PlayerPrefs.SetInt("darkPowerRank" + saveNum, 5);
				print("got lightning");
			}
			if (statuePower == "light")
			{
				powerIndex = 6;
				PlayerPrefs.SetInt("lightPowerRank" + saveNum, 1);
				print("got light");
			}
			if (statuePower == "vine")
			{
				powerIndex = 7;
				PlayerPrefs.SetInt("lightPowerRank" + saveNum, 2);
				print("got vine");
			}
			if (statuePower == "teleport")
			{
				powerIndex = 8;
				PlayerPrefs.SetInt("lightPowerRank" + saveNum, 3);
				print("got teleport");
			}
			if (statuePower == "divine")
			{
				powerIndex = 9;
				PlayerPrefs.SetInt("lightPowerRank" + saveNum, 4);
				print("got divine");
			}
			if (statuePower == "tame")
			{
				powerIndex = 10;
				PlayerPrefs.SetInt("lightPowerRank" + saveNum, 5);
				print("got tame");
			}
			GameObject powerGui = (GameObject)UnityEngine.Object.Instantiate(addPowerGUI, new Vector3(0.5f, 0.15f, 0f), Quaternion.Euler(0f, 0f, 0f));
			// updateIcon receives a zero-based index: fire sends 0 and tame sends 9. An unmatched
			// power name leaves powerIndex at 0 and sends -1.
			powerGui.SendMessage("updateIcon", powerIndex - 1, SendMessageOptions.DontRequireReceiver);
			int gameMode = PlayerPrefs.GetInt("gameMode" + saveNum);
			GameObject gui;
			if (gameMode == 1)
			{
				// Game mode 1 copies the current player position and block into the save keys.
				PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
				PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
				PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
				gui = GameObject.Find("GUI");
				gui.BroadcastMessage("savedGameFade", SendMessageOptions.DontRequireReceiver);
			}
			int newDarkRank = PlayerPrefs.GetInt("darkPowerRank" + saveNum);
			int newLightRank = PlayerPrefs.GetInt("lightPowerRank" + saveNum);
			// A total of 10 requires both ranks to be at 5.
			int totalRank = newDarkRank + newLightRank;
			if (totalRank != 10)
			{
				return;
			}
			// The powersThatBe key has no save suffix, so the achievement is awarded only once
			// across all save slots.
			int achieved = PlayerPrefs.GetInt("powersThatBe");
			if (achieved == 0)
			{
				GameObject achievementManager = GameObject.Find("achievementManager");
				if (achievementManager != null)
				{
					achievementManager.SendMessage("completedAchievement", "powersThatBe");
				}
				PlayerPrefs.SetInt("powersThatBe", 1);
			}
		}
	}
}
