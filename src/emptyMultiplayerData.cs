/*
 * Resets save slot 0 once, in Start. It joins each key or file name with the slot number through
 * RuntimeServices.op_Addition, so "health" becomes "health0". First it makes sure SaveData0.xml
 * exists under the persistent data path. Then it overwrites that file with three placement lines
 * and writes starting values for the slot's PlayerPrefs keys. mpGameover later reads several of
 * these keys, among them darkPowerRank0, dashPower0 and enemyCount0. Update is empty, so nothing
 * changes after Start.
 */
using Boo.Lang.Runtime;
using System;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using UnityEngine;

[System.Serializable]
public class emptyMultiplayerData : MonoBehaviour
{
	public virtual void Start()
	{
		// The slot suffix for most keys and for the file name below; with 0 the file is
		// "SaveData0.xml" and the keys end in "0".
		int saveNum = 0;
		
		PlayerPrefs.SetInt("saveNum",0);
		
		string filename = Application.persistentDataPath;
		string saveFile;
		
		// op_Addition joins the text and the number: "SaveData" + 0 + ".xml" gives
		// "SaveData0.xml". The same path is rebuilt inline in the existence check and for the
		// FileInfo, so all three must change together.
		saveFile = RuntimeServices.op_Addition(RuntimeServices.op_Addition("SaveData",saveNum),".xml");
			
		if(System.IO.File.Exists(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename,"/SaveData"),saveNum),".xml")))
		{
			print("file found");
		}
		else
		{
			print("file not found");
			XmlDocument xmlDoc = new XmlDocument();
			// An XmlDocument with no nodes has an empty OuterXml, so this branch only creates an
			// empty file; the file is deleted and rewritten just below on both branches.
			System.IO.File.WriteAllText(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath,"/SaveData"),saveNum),".xml"), xmlDoc.OuterXml);
		}
		
		StreamWriter w = null;
		// persistentDataPath + "/" + saveFile resolves to the same path tested in the existence
		// check above.
		FileInfo fi = new FileInfo(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename,"/"),saveFile));
		// Deleting before CreateText makes the lines below replace the file's contents rather than
		// add to them.
		fi.Delete();
		w = fi.CreateText();
		// Each line holds a prefab clone name and x/y/z values; x steps by 37 per entry (0, 37,
		// 74) while y and z stay 0.
		w.WriteLine("<0><type>orchard-save-large01(Clone)</type><x>0</x><y>0</y><z>0</z></0>");
		w.WriteLine("<1><type>orchard-uncommon-large01(Clone)</type><x>37</x><y>0</y><z>0</z></1>");
		w.WriteLine("<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>");
		// Closing flushes the writer; without it the lines may never reach the file.
		w.Close();
		
		// playerBlock starts at -1, while the other block values start at 0.
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("playerBlock",saveNum),-1);
		
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("health",saveNum),10); //Player's health

		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("hunger",saveNum),10); //Player's hunger/stamina
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("energy",saveNum),10); //Player's energy/mana
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("experience",saveNum),0); // Player's experience
		
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("currentBlock",saveNum),0); //Player's current block
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("deerType",saveNum),0); //What deer the player is
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("questNum",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("questStage",saveNum),0);
		
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("lastKill",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("altarStage",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("relicStage",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("reincarnationType",saveNum),0);
		
		PlayerPrefs.SetString(RuntimeServices.op_Addition("lastWeatherUsed",saveNum),""); //Weather from before save
		PlayerPrefs.SetString(RuntimeServices.op_Addition("currentBiome",saveNum),"");
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("biomeCount",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("saveCount",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("elderCount",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("uncommonCount",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("questCount",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("altarCount",saveNum),0);
		
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("lastPosX",saveNum),0);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("lastPosY",saveNum),0);

		// mpGameover adds darkPowerRank0 and lightPowerRank0 to get the powers part of the final
		// score.
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("darkKarma",saveNum),0); //Player's Dark Karma
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("lightKarma",saveNum),0); //Player's Light Karma
		
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("darkPowerRank",saveNum),0); //Current Dark Power Rank
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("lightPowerRank",saveNum),0); //Current Light Power Rank
		
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("powerLimit",saveNum),0); //Maximum Powers
		
		// mpGameover sums these four values into the skills part of the final score, out of a
		// possible 4.
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("dashPower",saveNum),0); //Antler Sword Run
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("jumpPower",saveNum),0); //Antler Sword Jump
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("razorPower",saveNum),0); //Spike
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("antlerPower",saveNum),0); //Antler Grappling Hook
		
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("playerX",saveNum),0);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("playerY",saveNum),0);
		
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("days",saveNum),0);
		
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("saveX",saveNum),0);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("saveY",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("saveBlock",saveNum),0);
		
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("sunPos",saveNum),0);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("sunGoTime",saveNum),0);
		PlayerPrefs.SetString(RuntimeServices.op_Addition("sunDay",saveNum),"");
		PlayerPrefs.SetString(RuntimeServices.op_Addition("sunNight",saveNum),"");
		
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("moonPos",saveNum),0);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("moonGoTime",saveNum),0);
		PlayerPrefs.SetString(RuntimeServices.op_Addition("moonDay",saveNum),"");
		PlayerPrefs.SetString(RuntimeServices.op_Addition("moonNight",saveNum),"");
		
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("firstBaby",saveNum),0); //Is it your first baby? For achievement purposes.
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("firstPower",saveNum),0); //Is it your first power? For achievement purposes.
		
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("gameFinished",saveNum),0);
		
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("deerSaved",saveNum),0);
		
		// i+1 makes the numbering start at 1. For i = 0 the key is "slot" + "1" + "Id" + "0" =
		// "slot1Id0"; the last pair is "slot15Id0" and "slot15Amount0".
		for(int i = 0; i < 15; i++)
		{
			PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("slot",(i+1).ToString()),"Id"),saveNum),0);
			PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("slot",(i+1).ToString()),"Amount"),saveNum),0);
		}
		
		// Same pattern for six pairs, from "assign1Id0" to "assign6Amount0".
		for(int i = 0; i < 6; i++)
		{
			PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("assign",(i+1).ToString()),"Id"),saveNum),0);
			PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("assign",(i+1).ToString()),"Amount"),saveNum),0);
		}
	
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("startTime",saveNum),0);
	
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("rescueDeer",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("isCarnivore",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("luck",saveNum),0);
		
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("killedInSpikes",saveNum),0);
		
		// Life Essence
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("lifeEssence",saveNum),0);
		
		// lastKill is what the last thing you killed was
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("lastKill",saveNum),0);
		
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("isBeginning",saveNum),0);
		
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("witchHazel",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("congregation",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("leapoffaith",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("monocle",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("risenSub",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("skunksGone",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("familyPicture",saveNum),0);
		
		
		// Multiplayer
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("rescueDeer",saveNum),0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("clientId",saveNum),0);
		// This key is a literal rather than built from saveNum, so it stays "enemyCount0" even if
		// saveNum changes. mpGameover reads exactly this key.
		PlayerPrefs.SetInt("enemyCount0",0);
	}

	public virtual void Update()
	{
	}
}
