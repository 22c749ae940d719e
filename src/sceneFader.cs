/*
 * Drives a full-screen GUITexture fade and the scene changes that follow it. Start shows the
 * texture and, after one second, lets it fade away. The do*Fade methods and the networkFade RPC
 * set fadingIn plus a flag describing the reason. When the rising alpha reaches 0.5, Update reads
 * those flags to pick a scene load, a prophecy save, or a buffered game-over RPC.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class sceneFader : MonoBehaviour
{
	private bool fadingOut;

	private bool fadingIn;

	private bool isGameOver;

	private bool isPunished;

	private bool isFinished;

	private bool isEndGame;

	private bool isNetwork;

	private bool deerReturn;

	private int saveNum;

	public sceneFader()
	{
	}

	public virtual void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		GetComponent<GUITexture>().enabled = true;
		StartCoroutine(fadeInDelay());
	}

	public virtual void Update()
	{
		if (!isFinished)
		{
			if (fadingOut)
			{
				Color color = GetComponent<GUITexture>().color;
				// Alpha falls 1/5 per second; from an alpha of 1 it clears in 5 seconds.
				float num = color.a - Time.deltaTime / 5f;
				Color color2 = GetComponent<GUITexture>().color;
				color2.a = num;
				GetComponent<GUITexture>().color = color2;
				Color color5 = GetComponent<GUITexture>().color;
				if (!(color5.a > 0f))
				{
					fadingOut = false;
				}
			}
			// Returning here skips the fade-in work, but the fade-out step above has already run
			// for this frame.
			if (!fadingIn)
			{
				return;
			}
			Color color6 = GetComponent<GUITexture>().color;
			// Alpha rises 1/9 per second and the fade-in stops at 0.5; starting from 0 that takes
			// 4.5 seconds.
			float num3 = color6.a + Time.deltaTime / 9f;
			Color color7 = GetComponent<GUITexture>().color;
			color7.a = num3;
			GetComponent<GUITexture>().color = color7;
			if (!(GetComponent<GUITexture>().color.a < 0.5f))
			{
				fadingIn = false;
				if (!Network.isServer && !Network.isClient)
				{
					// This is the default for doFade, and it also triggers for end-game
					// fades. Several loads can be requested in the same frame.
					if (!isGameOver && !isPunished && !deerReturn)
					{
						PlayerPrefs.GetInt(RuntimeServices.op_Addition("darkPowerRank", saveNum));
						PlayerPrefs.GetInt(RuntimeServices.op_Addition("lightPowerRank", saveNum));
						Application.LoadLevel("deathScene");
					}
					if (isPunished)
					{
						Application.LoadLevel("punish");
					}
					if (isGameOver)
					{
						// isFinished stops all later Update work once the menu load has been
						// requested.
						isFinished = true;
						loadMenu();
					}
					if (isEndGame)
					{
						deerReturn = false;
						isPunished = false;
						isNetwork = false;
						isGameOver = false;
						// The reason flags are cleared before asking the terrain to save;
						// isEndGame itself stays set.
						GameObject gameObject = GameObject.Find("Generators/MainTerrain");
						gameObject.BroadcastMessage("doProphecySave", SendMessageOptions.DontRequireReceiver);
					}
					if (deerReturn)
					{
						Application.LoadLevel("returnDeer");
					}
				}
				// This check sits outside the offline branch, so only a networked server sends it;
				// AllBuffered also delivers loadGameOver to peers that connect later.
				if (isNetwork && Network.isServer)
				{
					GetComponent<NetworkView>().RPC("loadGameOver", RPCMode.AllBuffered, new object[0]);
				}
			}
		}
	}

	public virtual IEnumerator fadeInDelay()
	{
		yield return new WaitForSeconds(1f);
		fadingOut = true;
	}

	public virtual void doFade()
	{
		fadingIn = true;
	}

	public virtual void doEndFade()
	{
		fadingIn = true;
		isEndGame = true;
	}

	public virtual void doPunishFade()
	{
		fadingIn = true;
		isPunished = true;
	}

	public virtual void doDeleteFade()
	{
		fadingIn = true;
		isGameOver = true;
	}

	public virtual void deerReturnFade()
	{
		fadingIn = true;
		deerReturn = true;
	}

	[RPC]
	public virtual void networkFade()
	{
		fadingIn = true;
		isNetwork = true;
	}

	[RPC]
	public virtual void loadGameOver()
	{
		Application.LoadLevel("mp-gameover");
	}

	/// <summary>
	/// deleteGame is broadcast before the level load, so terrain objects can react while they still
	/// exist.
	/// </summary>
	public virtual void loadMenu()
	{
		GameObject gameObject = GameObject.Find("Generators/MainTerrain");
		gameObject.BroadcastMessage("deleteGame", SendMessageOptions.DontRequireReceiver);
		Application.LoadLevel("mainMenu");
	}
}
