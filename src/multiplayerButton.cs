/*
 * Resets save slot 0 to a fresh game and then opens the multiplayer menu, but only when the left
 * button is released while the pointer is over this object. It stores 0 as the current slot under
 * "saveNum" and makes sure SaveData0.xml exists under persistentDataPath. It then deletes and
 * recreates that file with three block entries. Finally it writes starting values for a long list
 * of PlayerPrefs keys, each ending in the slot number. OnMouseEnter and OnMouseExit keep the hover
 * flag that Update checks before doing any of this.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class multiplayerButton : MonoBehaviour
{
    /// <summary>
    /// Hover flag, set while the pointer is over this object's collider, so a release elsewhere on
    /// screen does nothing.
    /// </summary>
    bool over = false;
    public virtual void Start()
    {
    }
    public virtual void OnMouseEnter()
    {
        over = true;
    }
    public virtual void OnMouseExit()
    {
        over = false;
    }
    public virtual void Update() 
    {
        // GetMouseButtonUp is true only in the frame the left button is released, so the reset
        // runs once per click.
        if(Input.GetMouseButtonUp(0) && over)
        {
            // Slot index appended to every key and to the file name: with 0, keys become
            // "health0", "slot1Id0" and so on, and the file is "SaveData0.xml".
            int save = 0;
            PlayerPrefs.SetInt("saveNum", 0);
            
            /* Reset it back to beginning. */
            string plat = Application.persistentDataPath;
            string tempName = "SaveData" + save + ".xml";
            // If the file is missing, it is created here from the OuterXml of a new, empty
            // XmlDocument. In both branches it is deleted and rewritten below, so the two branches
            // differ only in what they print.
            if(System.IO.File.Exists(Application.persistentDataPath + "/SaveData" + save + ".xml"))
			{
				print("file found");
			}
			else
			{
				print("file not found");
	            XmlDocument transforms = new XmlDocument();
	            System.IO.File.WriteAllText(Application.persistentDataPath + "/SaveData" + save + ".xml", transforms.OuterXml);
			}
            
            StreamWriter sw = null;
        	
        	// Same path as checked above, built from plat and tempName. Deleting first and then
        	// calling CreateText leaves the file holding only the lines written next.
        	FileInfo t = new FileInfo(plat + "/" + tempName);
        	/* delete the old. */
            t.Delete();
            
        	sw = t.CreateText();    
       
        	// Each line is one numbered entry with a type name carrying Unity's "(Clone)" suffix
        	// and x/y/z coordinates. The x values step by 37 (0, 37, 74) along a row.
        	sw.WriteLine("<0><type>orchard-save-large01(Clone)</type><x>0</x><y>0</y><z>0</z></0>");
        	sw.WriteLine("<1><type>orchard-uncommon-large01(Clone)</type><x>37</x><y>0</y><z>0</z></1>");
        	sw.WriteLine("<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>");
            
            // Close flushes the writer and releases the file before the scene changes.
            sw.Close();
            
            // playerBlock starts at -1, the only negative starting value. Health, hunger and
            // energy start at 10. The remaining values are 0 or empty strings.
            PlayerPrefs.SetInt("playerBlock" + save, -1);
            PlayerPrefs.SetInt("health" + save, 10);
            PlayerPrefs.SetFloat("hunger" + save, 10);
            PlayerPrefs.SetFloat("energy" + save, 10);
            PlayerPrefs.SetInt("experience" + save, 0);
            PlayerPrefs.SetInt("currentBlock" + save, 0);
            PlayerPrefs.SetInt("deerType" + save, 0);
            PlayerPrefs.SetInt("questNum" + save, 0);
            PlayerPrefs.SetInt("questStage" + save, 0);
            PlayerPrefs.SetInt("lastKill" + save, 0);
            PlayerPrefs.SetInt("altarStage" + save, 0);
            PlayerPrefs.SetInt("relicStage" + save, 0);
            PlayerPrefs.SetInt("reincarnationType" + save, 0);
            PlayerPrefs.SetString("lastWeatherUsed" + save, "");
            PlayerPrefs.SetString("currentBiome" + save, "");
            PlayerPrefs.SetInt("biomeCount" + save, 0);
            PlayerPrefs.SetInt("saveCount" + save, 0);
            PlayerPrefs.SetInt("elderCount" + save, 0);
            PlayerPrefs.SetInt("uncommonCount" + save, 0);
            PlayerPrefs.SetInt("questCount" + save, 0);
            PlayerPrefs.SetInt("altarCount" + save, 0);
            PlayerPrefs.SetFloat("lastPosX" + save, (float)0);
            PlayerPrefs.SetFloat("lastPosY" + save, (float)0);
            PlayerPrefs.SetFloat("darkKarma" + save, (float)0);
            PlayerPrefs.SetFloat("lightKarma" + save, (float)0);
            PlayerPrefs.SetInt("darkPowerRank" + save, 0);
            PlayerPrefs.SetInt("lightPowerRank" + save, 0);
            PlayerPrefs.SetInt("powerLimit" + save, 0);
            PlayerPrefs.SetInt("dashPower" + save, 0);
            PlayerPrefs.SetInt("jumpPower" + save, 0);
            PlayerPrefs.SetInt("razorPower" + save, 0);
            PlayerPrefs.SetInt("antlerPower" + save, 0);
            PlayerPrefs.SetFloat("playerX" + save, 0);
            PlayerPrefs.SetFloat("playerY" + save, 0);
            PlayerPrefs.SetInt("days" + save, 0);
            PlayerPrefs.SetFloat("saveX" + save, 0);
            PlayerPrefs.SetFloat("saveY" + save, 0);
            PlayerPrefs.SetInt("saveBlock" + save, 0);
            PlayerPrefs.SetFloat("sunPos" + save, 0);
            PlayerPrefs.SetFloat("sunGoTime" + save, 0);
            PlayerPrefs.SetString("sunDay" + save, "");
            PlayerPrefs.SetString("sunNight" + save, "");
            PlayerPrefs.SetFloat("moonPos" + save, 0);
            PlayerPrefs.SetFloat("moonGoTime" + save, 0);
            PlayerPrefs.SetString("moonDay" + save, "");
            PlayerPrefs.SetString("moonNight" + save, "");
            PlayerPrefs.SetInt("firstBaby" + save, 0);
            PlayerPrefs.SetInt("firstPower" + save, 0);
            PlayerPrefs.SetInt("gameFinished" + save, 0);
            PlayerPrefs.SetInt("deerSaved" + save, 0);
            
            // Fifteen inventory slots, numbered from 1 through i + 1: i = 0 gives "slot1Id0" and
            // "slot1Amount0", and i = 14 gives "slot15Amount0".
            for(int i = 0; i < 15; i++)
            {
                PlayerPrefs.SetInt("slot" + (i + 1).ToString() + "Id" + save, 0);
                PlayerPrefs.SetInt("slot" + (i + 1).ToString() + "Amount" + save, 0);
            }
            // Six assignment entries with the same 1-based naming, "assign1Id0" through
            // "assign6Amount0".
            for(int i = 0; i < 6; i++)
            {
                PlayerPrefs.SetInt("assign" + (i + 1).ToString() + "Id" + save, 0);
                PlayerPrefs.SetInt("assign" + (i + 1).ToString() + "Amount" + save, 0);
            }
            PlayerPrefs.SetFloat("startTime" + save, (float)0);
            PlayerPrefs.SetInt("rescueDeer" + save, 0);
            PlayerPrefs.SetInt("isCarnivore" + save, 0);
            PlayerPrefs.SetInt("luck" + save, 0);
            PlayerPrefs.SetInt("killedInSpikes" + save, 0);
            PlayerPrefs.SetInt("lifeEssence" + save, 0);
            PlayerPrefs.SetInt("lastKill" + save, 0);
            PlayerPrefs.SetInt("isBeginning" + save, 0);
            PlayerPrefs.SetInt("witchHazel" + save, 0);
            PlayerPrefs.SetInt("congregation" + save, 0);
            PlayerPrefs.SetInt("leapoffaith" + save, 0);
            PlayerPrefs.SetInt("monocle" + save, 0);
            PlayerPrefs.SetInt("risenSub" + save, 0);
            PlayerPrefs.SetInt("skunksGone" + save, 0);
            PlayerPrefs.SetInt("familyPicture" + save, 0);
            PlayerPrefs.SetInt("rescueDeer" + save, 0);
            PlayerPrefs.SetInt("clientId" + save, 0);
            
            // The load comes last, so the menu scene can read every key that was just set.
            Application.LoadLevel("multiplayerMenu");
        }
    }
}
