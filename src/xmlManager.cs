/*
 * Holds the whole terrain save as one string, read from SaveData plus the slot number plus ".xml"
 * in the persistent data path. Blocks are found by plain tag search, not an XML parser. Start
 * reads the file, broadcasts the last end position, and then loads blocks around the player's
 * saved block. If that block is absent, getLatestBlock picks a block four below the first missing
 * number and reruns Start, or spawns block 0 on an empty save. CreateXML and replaceLastPos edit
 * the string in memory, and saveTerrainData writes it back.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

[System.Serializable]
public class xmlManager : MonoBehaviour {
private UserData newData;
private string _FileLocation;
private string _FileName = "SaveData.xml";
private UserData myData;
private string _data;
private Vector3 VPosition;
private int saveNum;

private string terrainContent;
private bool spawningTerrain = true;

public IEnumerator Start() {
	// spawningTerrain is false only when getLatestBlock reruns Start, so the rerun keeps the
	// in-memory text instead of reading the file again.
	if (spawningTerrain) {
	_FileLocation = Application.persistentDataPath;
	Debug.Log(_FileLocation);
	
	saveNum = PlayerPrefs.GetInt("saveNum");
	_FileName = "SaveData" + saveNum + ".xml";
	
	// File.OpenText throws FileNotFoundException if the slot's file does not exist.
	StreamReader r = File.OpenText(_FileLocation + "/" + _FileName);
	string _info = r.ReadToEnd();
	r.Close(); 
			
			terrainContent = _info;
			}

		int checkMode = PlayerPrefs.GetInt("gameMode" + saveNum);
		int playerBlock = new int();
		// Mode 1 resumes from the checkpoint block; other modes resume from the last tracked
		// block.
		if (checkMode == 1) {
		playerBlock = PlayerPrefs.GetInt("saveBlock" + saveNum);
		}
		else {
		playerBlock = PlayerPrefs.GetInt("playerBlock" + saveNum);
		}

		spawningTerrain = true;
		getLastEndPosition();
		// Yields once after the end-position broadcast; the yielded value is a Type, not a
		// WaitForEndOfFrame instance.
		yield return typeof(WaitForEndOfFrame);
		// The tag includes ">", so block 1 searches "<1>" and does not match "<10>".
		int getNum = terrainContent.IndexOf("<" + playerBlock + ">");
		if (getNum != -1) {	
		if (playerBlock != -1) {
		
		if (playerBlock > 0) {
		// Loads neighbours -3 to +3; for block 5 that is blocks 2 to 8, and for block 1 the
		// negative numbers are skipped by checkPreviousBlock.
		for (int i=-3; i<4; i++) {
		if (spawningTerrain) {
		checkPreviousBlock(playerBlock + i);
		}
		}
		}
		else {
		for (int i=0; i<4; i++) {
		if (spawningTerrain) {
		checkPreviousBlock(playerBlock + i);
		}
		}
		}
		
		}
		}
		else {
		// Prevents checkPreviousBlock from running until the rerun of Start sets the flag again.
		spawningTerrain = false;
		getLatestBlock();
		}
}

public void Awake() {
	Debug.Log(Application.persistentDataPath);
	myData = new UserData();
}

/* ADDS NEW DATA TO THE HANDY NEW OBJECT */ /* ADDS NEW DATA TO THE HANDY NEW OBJECT */
public void addBlockSave(GameObject theBlock) {

// Copies the block's world position and object name into a fresh UserData.
newData = new UserData();
newData.block = new DemoData();
newData.block.x = theBlock.transform.position.x;
newData.block.y = theBlock.transform.position.y;
newData.block.z = theBlock.transform.position.z;
newData.block.type = theBlock.name;

}



/* ADDS NEW BLOCK TO FILE */ /* ADDS NEW BLOCK TO FILE */ /* ADDS NEW BLOCK TO FILE */
public void CreateXML(string lineInfo) {
// Appends one line to the in-memory text; nothing reaches disk until saveTerrainData.
terrainContent += "\n" + lineInfo;

}

/* This is how to load a block from file */ /* This is how to load a block from file */ /* This is how to load a block from file */
public void LoadXML() {



// Looks up the block before the current one.
int blockNum = PlayerPrefs.GetInt("currentBlock" + saveNum) - 1;

string blockString = null;

int indexStart = terrainContent.IndexOf("<" + blockNum + ">");
int indexEnd = terrainContent.IndexOf("</" + blockNum + ">");
string closeTag = "</" + blockNum + ">";

if (indexStart > -1) {
// Length spans the opening tag through the closing tag: for "<3>ab</3>" at 0, the close tag is at
// 5, so the length is 5 + 4 = 9.
blockString = terrainContent.Substring(indexStart, (indexEnd - indexStart) + closeTag.Length);
}

}


/* This is how to load a block from file */ /* This is how to load a block from file */ /* This is how to load a block from file */
public void checkBlock(int blockNumber) {

string anotherBlock = null;

// Same tag slicing as LoadXML, but the found block is sent to listeners.
int indexStart = terrainContent.IndexOf("<" + blockNumber + ">");
int indexEnd = terrainContent.IndexOf("</" + blockNumber + ">");
string closeTag = "</" + blockNumber + ">";

if (indexStart != -1) {
anotherBlock = terrainContent.Substring(indexStart, (indexEnd - indexStart) + closeTag.Length);
BroadcastMessage("loadBlock", anotherBlock,SendMessageOptions.DontRequireReceiver);
}
else {
// The missing block becomes the current block, and listeners are asked to generate it.
PlayerPrefs.SetInt("currentBlock" + saveNum, blockNumber);
BroadcastMessage("spawnNewBlock", blockNumber,SendMessageOptions.DontRequireReceiver);
}

}

public void checkPreviousBlock(int blockNumber) {

// Skips negative numbers and does nothing once spawningTerrain has been cleared.
if (spawningTerrain && blockNumber >= 0) {

string anotherBlock = null;

int indexStart = terrainContent.IndexOf("<" + blockNumber + ">");
int indexEnd = terrainContent.IndexOf("</" + blockNumber + ">");
string closeTag = "</" + blockNumber + ">";

if (indexStart != -1) {
anotherBlock = terrainContent.Substring(indexStart, (indexEnd - indexStart) + closeTag.Length);
BroadcastMessage("loadBlock", anotherBlock,SendMessageOptions.DontRequireReceiver);
}
else {
// A missing neighbour is only logged; no block is spawned for it.
print ("ERROR, NO PREVIOUS BLOCK WAS FOUND.");
}
}
}


public void getLatestBlock() {

bool isDone = true;
int saveBlock = new int();
var readStuff = terrainContent;
int i = 0;

// Scans 0, 1, 2 and so on until "<i>" is absent; with blocks 0 to 9 present, i ends at 10 and
// saveBlock is 6.
while (isDone){
print (i);

int indexStart = readStuff.IndexOf("<" + i + ">");

if (indexStart == -1) {
isDone = false;
saveBlock = i - 4;
if (saveBlock < 0) {
saveBlock = 0;
}
// Both keys are written, so the rerun of Start finds this block in either game mode.
PlayerPrefs.SetInt("saveBlock" + saveNum, saveBlock);
PlayerPrefs.SetInt("playerBlock" + saveNum, saveBlock);

if (i > 0) {
// Restarting with spawningTerrain false reloads around the new saved block without rereading the
// file.
StartCoroutine(Start());
}
else {
// An empty save starts by generating block 0.
checkBlock(0);
}
break;
}

i++;
}


}

public void OnApplicationQuit() {
}

public void OnApplicationPause() {
}

/// <summary>
/// The save must finish before the scene change unloads this object.
/// </summary>
public void doProphecySave() {
saveTerrainData(true);
Application.LoadLevel("prophecy");
}

public void saveTerrainData(bool savePos) {

inventoryManager inventory = (inventoryManager) GameObject.Find("GUI/Inventory").GetComponent(typeof(inventoryManager));
// The traveled distance is reported to the leaderboard on every save.
float newFloat = inventory.getDistanceTraveled();
GameObject theAchieve = GameObject.Find("achievementManager");
if (theAchieve != null) {
theAchieve.SendMessage("updateDistanceLeaderboard",newFloat);
}

if (savePos) {
int thisMode = PlayerPrefs.GetInt("gameMode" + saveNum);
// In mode 1, the last tracked position and block become the checkpoint that playerLocation and
// Start restore next time.
if (thisMode == 1) {
PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
}
}


StreamWriter myStreamWriter = null;
string pathAndFileName = _FileLocation + "/" + _FileName;
FileInfo routeInfo = new FileInfo(pathAndFileName);
// The file is recreated in full from terrainContent on each save.
if (!routeInfo.Exists) {
    myStreamWriter = routeInfo.CreateText();
} else {
	//The below will overwrite the file.
	routeInfo.Delete();
    myStreamWriter = routeInfo.CreateText();
}
    myStreamWriter.Write(terrainContent);
    myStreamWriter.Close();
}

public void getLastEndPosition() {

int lineNum = 0;
bool isInTag = false;
string readStuff = terrainContent;
string getString = null;
int indexStart = readStuff.IndexOf("<lastEndPosition>");
int indexEnd = readStuff.IndexOf("</lastEndPosition>");
string closeTag = "</lastEndPosition>";

if (indexStart != -1) {
getString = readStuff.Substring(indexStart, (indexEnd - indexStart) + closeTag.Length);
int indexStart2 = getString.IndexOf("<x>");
int indexEnd2 = getString.IndexOf("</x>");
// The +3 skips "<x>": for "<x>12.5</x>", the start is 0 and the end is 7, so Substring(3, 4) gives
// "12.5".
string getString2 = getString.Substring(indexStart2+3, (indexEnd2 - indexStart2)-3);
float getNewFloat1 = UnityScript.Lang.UnityBuiltins.parseFloat(getString2);

int indexStart3 = getString.IndexOf("<y>");
int indexEnd3 = getString.IndexOf("</y>");
string getString3 = getString.Substring(indexStart3+3, (indexEnd3 - indexStart3)-3);
float getNewFloat2 = UnityScript.Lang.UnityBuiltins.parseFloat(getString3);

BroadcastMessage("receiveLastEndPosition", new Vector3(getNewFloat1,getNewFloat2,0));
}
else {

// Default end position used when the save has no lastEndPosition tag.
BroadcastMessage("receiveLastEndPosition", new Vector3(111.5f,0,0));

}
}

public void replaceLastPos(Vector3 newPos) {
print ("LAST POS SHOULD HAVE BEEN REPLACED");
string tagName = "lastEndPosition";
	
// Removes up to ten copies of the tag; i = 10 ends the loop early once none remain.
for (int i=0;i<10;i++) {
	string readStuff = terrainContent;
	int indexStart = readStuff.IndexOf("<" + tagName + ">");
	if (indexStart == -1) {
	i = 10;
	}
	else {
	string closeTag = "</" + tagName + ">";
	
	int indexEnd = readStuff.IndexOf("</" + tagName + ">");
	
	int startIndex = indexStart;
	int amount = (indexEnd - indexStart) + closeTag.Length;
	
	// Removes the tag plus one following character, clamped to the string end; Replace removes
	// every identical copy.
	readStuff = readStuff.Replace(readStuff.Substring(startIndex,Mathf.Min(amount + 1, readStuff.Length - startIndex)), string.Empty);
	
	// Collapses the blank line left where a tag was removed.
	readStuff = readStuff.Replace("\n\n", "\n");
	
	terrainContent = readStuff;
	}
}

// A single fresh tag goes at the end, which is the copy getLastEndPosition finds first after the
// old ones are removed.
terrainContent = terrainContent + "\n" + "<" + tagName + ">" + "<x>" + newPos.x + "</x>" + "<y>" + newPos.y + "</y>" + "</" + tagName + ">";

}

}
