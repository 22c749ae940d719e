/*
 * Builds a continuous chain of terrain blocks from per-biome prefab arrays, placing each new block
 * so its "Start Point" child sits on the previous block's "End Point". Start restores the save
 * slot's counters, current biome and last end position from PlayerPrefs. Update switches biome
 * whenever biomeCount has run out. spawnNewBlock, called with an id, counts down the counters,
 * picks a block category from a roll and those counters, instantiates and aligns the block, then
 * saves progress and broadcasts an XML record. loadBlock rebuilds blocks from such records, and
 * usedObjects tracks which ids exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

[System.Serializable]
public class mainTerrain : MonoBehaviour {
	/// <summary>
	/// When set, the next spawnNewBlock places this prefab once instead of a random choice, then
	/// clears it. That path leaves every counter untouched.
	/// </summary>
	public GameObject testBlock;

	/// <summary>
	/// The use flags are read only in Start, and only when the save has no stored biome. They are
	/// checked orchard through jungle, so the last true flag wins: with useOrchard and useJungle
	/// both set, the run starts in jungle.
	/// </summary>
	public bool useOrchard=true;

	public bool useCliff;

	public bool useSwamp;

	public bool useSnow;

	public bool useCave;

	public bool useDesert;

	public bool useJungle;

	/// <summary>
	/// Blocks left in the current biome. spawnNewBlock counts it down, places an exit block when it
	/// reaches 0, and Update picks a new biome once it is 0 or less.
	/// </summary>
	public int biomeCount=8;

	public xmlManager xmlScript;

	/// <summary>
	/// All block selection goes by substring matches on these prefab names, such as "-common-",
	/// "-puzzle", "entrance", "exit" and the statue and quest keywords. A prefab's name decides
	/// which category it falls into.
	/// </summary>
	public GameObject[] orchardTerrain;

	public GameObject[] cliffTerrain;

	public GameObject[] swampTerrain;

	public GameObject[] snowTerrain;

	public GameObject[] caveTerrain;

	public GameObject[] desertTerrain;

	public GameObject[] jungleTerrain;

	/// <summary>
	/// Parent of every spawned or loaded block. It is also the root that repositionPlayer
	/// broadcasts through.
	/// </summary>
	public GameObject terrain;

	/// <summary>
	/// Prefab array of the current biome. Every category and statue search in spawnNewBlock and its
	/// helpers looks only here.
	/// </summary>
	private GameObject[] terrainObjects;

	private int curBlock;

	private bool canCheck=true;

	private string theString;

	private Vector3 lastEndPosition;

	/// <summary>
	/// Ids of blocks already present. It starts with 0, 1 and 2, the ids of the three records that
	/// deleteGame writes.
	/// </summary>
	private UnityScript.Lang.Array usedObjects;

	/// <summary>
	/// Value biomeCount had when the biome was chosen. spawnNewBlock compares against it to find
	/// the biome's first block, which must be an entrance.
	/// </summary>
	private int origBiomeCount;

	/// <summary>
	/// Set on every biome switch and cleared once a statue spawns, so at most one statue comes up
	/// per biome visit.
	/// </summary>
	private bool canSpawnStatue;

	/// <summary>
	/// These category counters count down by one per spawned block. A category is only offered at 0
	/// or below, and using it resets the counter. Start overwrites these defaults from PlayerPrefs,
	/// which gives 0 on a fresh save, so every category is open at once.
	/// </summary>
	private int saveCount=5;

	private int elderCount=10;

	private int uncommonCount=3;

	private int altarCount=20;

	private int questCount=5;

	private string currentBiome;

	/// <summary>
	/// Every biome's prefabs in one array. loadBlock resolves saved names here by index.
	/// </summary>
	private GameObject[] allTerrain;

	private int saveNum;

	/// <summary>
	/// Nonzero blocks altar blocks from both the altar category and quest 13.
	/// </summary>
	private int gameFinished;

	/// <summary>
	/// True only on a network server. It switches every instantiation to Network.Instantiate.
	/// </summary>
	private bool isMultiplayer;

	/// <summary>
	/// Cleared in Start when no saved end position exists, so positions sent to
	/// receiveLastEndPosition are then ignored.
	/// </summary>
	private bool canReceiveLastPos=true;

	/// <summary>
	/// End Point of the newest block. spawnNewBlock reads its live position first, so the chain
	/// continues from where that point is now.
	/// </summary>
	private GameObject lastEndObj;

	public void  Start (){
		// Clients disable this component, so only a server or a single-player game generates
		// terrain.
		if (Network.isServer) {
			isMultiplayer=true;
		}
		if (Network.isClient) {
			enabled=false;
		}
		// Every per-save key below appends this slot number, for example "biomeCount2" for slot 2.
		saveNum=PlayerPrefs.GetInt("saveNum");
		gameFinished=PlayerPrefs.GetInt("gameFinished"+saveNum);
		// Only names are looked up in this array. If two prefabs share a name, loadBlock uses the
		// first in this order.
		allTerrain=swampTerrain.Concat(cliffTerrain).Concat(orchardTerrain).Concat(snowTerrain).Concat(caveTerrain).Concat(desertTerrain).Concat(jungleTerrain).ToArray();
		usedObjects=new UnityScript.Lang.Array(new object[]{0,1,2});
		currentBiome=PlayerPrefs.GetString("currentBiome"+saveNum);
		// PlayerPrefs returns 0 for a missing key, so 0 means nothing saved and the inspector
		// value is kept.
		int tempBiome=PlayerPrefs.GetInt("biomeCount"+saveNum);
		if (tempBiome!=0) {
			biomeCount=tempBiome;
		}
		if (biomeCount==0) {
			updateBiomeCount();
		}
		// On a fresh save each of these is 0. The first spawn takes them to -1, which already
		// passes the "<= 0" checks.
		saveCount=PlayerPrefs.GetInt("saveCount"+saveNum);
		elderCount=PlayerPrefs.GetInt("elderCount"+saveNum);
		uncommonCount=PlayerPrefs.GetInt("uncommonCount"+saveNum);
		questCount=PlayerPrefs.GetInt("questCount"+saveNum);
		altarCount=PlayerPrefs.GetInt("altarCount"+saveNum);
		// A fresh multiplayer save holds off the elder block for 50 spawns instead of allowing it
		// right away.
		if (questCount==0 && isMultiplayer) {
			questCount=50;
		}
		origBiomeCount=biomeCount;
		// At least one use flag must be true here, or terrainObjects is never assigned before its
		// Length is read.
		if (currentBiome==string.Empty) {
			if (useOrchard) {
				terrainObjects=orchardTerrain;
				currentBiome="orchard";
			}
			if (useCliff) {
				terrainObjects=cliffTerrain;
				currentBiome="cliff";
			}
			if (useSwamp) {
				terrainObjects=swampTerrain;
				currentBiome="swamp";
			}
			if (useSnow) {
				terrainObjects=snowTerrain;
				currentBiome="snow";
			}
			if (useCave) {
				terrainObjects=caveTerrain;
				currentBiome="cave";
			}
			if (useDesert) {
				terrainObjects=desertTerrain;
				currentBiome="desert";
			}
			if (useJungle) {
				terrainObjects=jungleTerrain;
				currentBiome="jungle";
			}
		} else {
			if (currentBiome=="orchard") {
				terrainObjects=orchardTerrain;
			}
			if (currentBiome=="cliff") {
				terrainObjects=cliffTerrain;
			}
			if (currentBiome=="swamp") {
				terrainObjects=swampTerrain;
			}
			if (currentBiome=="snow") {
				terrainObjects=snowTerrain;
			}
			if (currentBiome=="cave") {
				terrainObjects=caveTerrain;
			}
			if (currentBiome=="desert") {
				terrainObjects=desertTerrain;
			}
			if (currentBiome=="jungle") {
				terrainObjects=jungleTerrain;
			}
		}
		// Stores the flag-chosen biome so a reload reuses it instead of applying the flags again.
		PlayerPrefs.SetString("currentBiome"+saveNum, currentBiome);
		// A biome with no prefabs sets biomeCount to 0, so the first Update rolls a different
		// biome before any spawn.
		if (terrainObjects.Length==0) {
			biomeCount=0;
		}
		float xLast=PlayerPrefs.GetFloat("lastPosX"+saveNum);
		float yLast=PlayerPrefs.GetFloat("lastPosY"+saveNum);
		// An X of 0 counts as no saved position. The chain then starts at a fixed point. When X is
		// nonzero, lastEndPosition is left for receiveLastEndPosition or loadBlock's lastEndObj to
		// supply.
		if (xLast == 0) {
			lastEndPosition=new Vector3(111.5f, 0, 0);
			canReceiveLastPos=false;
		}
	}

	/// <summary>
	/// Takes an end position from outside and saves its X and Y. It does this only when Start found
	/// a saved position.
	/// </summary>
	public void  receiveLastEndPosition ( Vector3 tempPos  ){
		if (canReceiveLastPos) {
			PlayerPrefs.SetFloat("lastPosX"+saveNum, tempPos.x);
			PlayerPrefs.SetFloat("lastPosY"+saveNum, tempPos.y);
			lastEndPosition=tempPos;
		}
	}

	/// <summary>
	/// Resets save slot saveNum. It rewrites SaveData&lt;n&gt;.xml with three orchard blocks (ids 0
	/// to 2, at x 0, 37 and 74) and zeroes or clears every per-save key. The global graphics,
	/// tutorial and volume settings are written back with the values they had.
	/// </summary>
	public void  deleteGame (){
		int curSave=saveNum;
		string path=Application.persistentDataPath;
		string file="SaveData"+saveNum+".xml";
		StreamWriter writer=null;
		// FileInfo.Delete does nothing when the file is missing, and CreateText then makes a new
		// file.
		FileInfo f=new FileInfo(path+"/"+file);
		f.Delete();
		writer=f.CreateText();
		// These records use the same format spawnNewBlock writes and loadBlock parses. Their names
		// end in "(Clone)", which loadBlock strips off.
		writer.WriteLine("<0><type>orchard-elder01(Clone)</type><x>0</x><y>0</y><z>0</z></0>");
		writer.WriteLine("<1><type>orchard-lesscommon-large01(Clone)</type><x>37</x><y>0</y><z>0</z></1>");
		writer.WriteLine("<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>");
		writer.Close();
		int shadowSettingTemp=PlayerPrefs.GetInt("shadowSet");
		int dofSettingTemp=PlayerPrefs.GetInt("dofSet");
		int bloomSettingTemp=PlayerPrefs.GetInt("bloomSet");
		int sunshaftSettingTemp=PlayerPrefs.GetInt("sunshaftSet");
		int contrastSettingTemp=PlayerPrefs.GetInt("contrastSet");
		int vignetteSettingTemp=PlayerPrefs.GetInt("vignetteSet");
		int grainSettingTemp=PlayerPrefs.GetInt("grainSet");
		int tutorialSettingTemp=PlayerPrefs.GetInt("tutorialSet");
		float volumeSettingTemp=PlayerPrefs.GetFloat("volumeSet");
		// -1 matches none of the block ids, so loadBlock's player-reposition check cannot fire on
		// a fresh save.
		PlayerPrefs.SetInt("playerBlock"+saveNum, -1);
		PlayerPrefs.SetInt("health"+saveNum, 10);
		PlayerPrefs.SetFloat("hunger"+saveNum, 10);
		PlayerPrefs.SetFloat("energy"+saveNum, 10);
		PlayerPrefs.SetInt("experience"+saveNum, 0);
		// STORY VARIABLES THAT MUST BE SAVED
		PlayerPrefs.SetInt("currentBlock"+curSave, 0);
		PlayerPrefs.SetInt("deerType"+curSave, 0);
		PlayerPrefs.SetInt("questNum"+curSave, 0);
		PlayerPrefs.SetInt("questStage"+curSave, 0);
		PlayerPrefs.SetInt("lastKill"+curSave, 0);
		PlayerPrefs.SetInt("altarStage"+curSave, 0);
		PlayerPrefs.SetInt("relicStage"+curSave, 0);
		PlayerPrefs.SetInt("reincarnationType"+curSave, 0);
		PlayerPrefs.SetString("lastWeatherUsed"+curSave, string.Empty);
		// An empty biome and a biomeCount of 0 make Start choose from the use flags and keep the
		// inspector biomeCount (8 by default).
		PlayerPrefs.SetString("currentBiome"+curSave, string.Empty);
		PlayerPrefs.SetInt("biomeCount"+curSave, 0);
		PlayerPrefs.SetInt("saveCount"+curSave, 0);
		PlayerPrefs.SetInt("elderCount"+curSave, 0);
		PlayerPrefs.SetInt("uncommonCount"+curSave, 0);
		PlayerPrefs.SetInt("questCount"+curSave, 0);
		PlayerPrefs.SetInt("altarCount"+curSave, 0);
		// Zeroing the saved end position makes Start use its fixed starting point on the next
		// load.
		PlayerPrefs.SetFloat("lastPosX"+curSave, 0);
		PlayerPrefs.SetFloat("lastPosY"+curSave, 0);
		PlayerPrefs.SetFloat("darkKarma"+curSave, 0);
		PlayerPrefs.SetFloat("lightKarma"+curSave, 0);
		PlayerPrefs.SetInt("darkPowerRank"+curSave, 0);
		PlayerPrefs.SetInt("lightPowerRank"+curSave, 0);
		PlayerPrefs.SetInt("powerLimit"+curSave, 0);
		PlayerPrefs.SetInt("dashPower"+curSave, 0);
		PlayerPrefs.SetInt("jumpPower"+curSave, 0);
		PlayerPrefs.SetInt("razorPower"+curSave, 0);
		PlayerPrefs.SetInt("antlerPower"+curSave, 0);
		PlayerPrefs.SetFloat("playerX"+curSave, 0);
		PlayerPrefs.SetFloat("playerY"+curSave, 0);
		PlayerPrefs.SetInt("days"+curSave, 0);
		PlayerPrefs.SetFloat("saveX"+curSave, 0);
		PlayerPrefs.SetFloat("saveY"+curSave, 0);
		PlayerPrefs.SetInt("babyDeerCount"+curSave, 0);
		PlayerPrefs.SetInt("falconNumber"+curSave, 0);
		PlayerPrefs.SetInt("foodAchieve"+curSave, 0);
		PlayerPrefs.SetInt("cowsKilled"+curSave, 0);
		PlayerPrefs.SetInt("friendlyDeerKilled"+curSave, 0);
		PlayerPrefs.SetInt("hunterFreezeCount"+curSave, 0);
		PlayerPrefs.SetInt("turnipCount"+curSave, 0);
		PlayerPrefs.SetInt("eggCount"+curSave, 0);
		PlayerPrefs.SetInt("cabbageCount"+curSave, 0);
		PlayerPrefs.SetInt("mushroomCount"+curSave, 0);
		PlayerPrefs.SetInt("daysWithoutKilling"+curSave, 0);
		PlayerPrefs.SetInt("foxFireKilled"+curSave, 0);
		PlayerPrefs.SetInt("saveBlock"+curSave, 0);
		PlayerPrefs.SetFloat("sunPos"+curSave, 0);
		PlayerPrefs.SetFloat("sunGoTime"+curSave, 0);
		PlayerPrefs.SetString("sunDay"+curSave, string.Empty);
		PlayerPrefs.SetString("sunNight"+curSave, string.Empty);
		PlayerPrefs.SetFloat("moonPos"+curSave, 0);
		PlayerPrefs.SetFloat("moonGoTime"+curSave, 0);
		PlayerPrefs.SetString("moonDay"+curSave, string.Empty);
		PlayerPrefs.SetString("moonNight"+curSave, string.Empty);
		PlayerPrefs.SetInt("firstBaby"+curSave, 0);
		PlayerPrefs.SetInt("firstPower"+curSave, 0);
		PlayerPrefs.SetInt("gameFinished"+curSave, 0);
		PlayerPrefs.SetInt("deerSaved"+curSave, 0);
		// Inventory keys run slot1Id/slot1Amount through slot15, and the assign keys run assign1
		// through assign6.
		for ( int i=0; i < 15; i++ ){
			PlayerPrefs.SetInt("slot"+(i+1).ToString()+"Id"+curSave, 0);
			PlayerPrefs.SetInt("slot"+(i+1).ToString()+"Amount"+curSave, 0);
		}
		for ( int i=0; i < 6; i++ ){
			PlayerPrefs.SetInt("assign"+(i+1).ToString()+"Id"+curSave, 0);
			PlayerPrefs.SetInt("assign"+(i+1).ToString()+"Amount"+curSave, 0);
		}
		PlayerPrefs.SetFloat("startTime"+curSave, 0);
		PlayerPrefs.SetInt("rescueDeer"+curSave, 0);
		PlayerPrefs.SetInt("isCarnivore"+curSave, 0);
		PlayerPrefs.SetInt("luck"+curSave, 0);
		PlayerPrefs.SetInt("killedInSpikes"+curSave, 0);
		PlayerPrefs.SetInt("lifeEssence"+curSave, 0);
		PlayerPrefs.SetInt("lastKill"+curSave, 0);
		PlayerPrefs.SetInt("isBeginning"+curSave, 0);
		
		PlayerPrefs.SetInt("witchHazel"+curSave, 0);
		PlayerPrefs.SetInt("congregation"+curSave, 0);
		PlayerPrefs.SetInt("leapoffaith"+curSave, 0);
		PlayerPrefs.SetInt("monocle"+curSave, 0);
		PlayerPrefs.SetInt("risenSub"+curSave, 0);
		PlayerPrefs.SetInt("skunksGone"+curSave, 0);
		PlayerPrefs.SetInt("familyPicture"+curSave, 0);
		PlayerPrefs.SetInt("rescueDeer"+curSave, 0);
		PlayerPrefs.SetInt("matchesPickup"+curSave, 0);
		PlayerPrefs.SetInt("choseHuman"+curSave, 0);
		// Put the settings back so they are kept
		PlayerPrefs.SetInt("shadowSet", shadowSettingTemp);
		PlayerPrefs.SetInt("dofSet", dofSettingTemp);
		PlayerPrefs.SetInt("bloomSet", bloomSettingTemp);
		PlayerPrefs.SetInt("sunshaftSet", sunshaftSettingTemp);
		PlayerPrefs.SetInt("contrastSet", contrastSettingTemp);
		PlayerPrefs.SetInt("vignetteSet", vignetteSettingTemp);
		PlayerPrefs.SetInt("grainSet", grainSettingTemp);
		PlayerPrefs.SetInt("tutorialSet", tutorialSettingTemp);
		PlayerPrefs.SetFloat("volumeSet", volumeSettingTemp);
		PlayerPrefs.SetInt("firstTimeLoaded", 1);
	}

	/// <summary>
	/// Runs every frame, but only acts once the biome has run out. Random.Range with ints excludes
	/// the maximum, so the roll is 0 to 6: orchard, cliff, swamp, cave, snow, desert, jungle. That
	/// order differs from the use flags.
	/// </summary>
	public void  Update (){
		int randNum=0;
		GameObject[] oldObjects=null;
		if (biomeCount<=0) {
			canSpawnStatue=true;
			randNum=Random.Range(0, 7);
			// Below -30 a quest block is long overdue, so the biome that holds it is forced.
			// Clamping to -30 means the next spawn takes it to -31, so each later biome switch is
			// forced too until getQuestBlock resets questCount to 10.
			if (questCount<-30) {
				randNum=forceBiome();
				print("rand biome chosen: "+randNum);
				questCount=-30;
			}
			// Saved so the check after the branches can tell whether the roll changed biome.
			oldObjects=terrainObjects;
			if(randNum==0 && orchardTerrain.Length!=0){
				terrainObjects=orchardTerrain;
				currentBiome="orchard";
				updateBiomeCount();
			}
			
			if(randNum==1 && cliffTerrain.Length!=0){
				terrainObjects=cliffTerrain;
				currentBiome="cliff";
				updateBiomeCount();
			}
			
			if(randNum==2 && swampTerrain.Length!=0){
				terrainObjects=swampTerrain;
				currentBiome="swamp";
				updateBiomeCount();
			}
			
			if(randNum==3 && caveTerrain.Length!=0){
				terrainObjects=caveTerrain;
				currentBiome="cave";
				updateBiomeCount();
			}
			
			if(randNum==4 && snowTerrain.Length!=0){
				terrainObjects=snowTerrain;
				currentBiome="snow";
				updateBiomeCount();
			}
			
			if(randNum==5 && desertTerrain.Length!=0){
				terrainObjects=desertTerrain;
				currentBiome="desert";
				updateBiomeCount();
			}
			
			if(randNum==6 && jungleTerrain.Length!=0){
				terrainObjects=jungleTerrain;
				currentBiome="jungle";
				updateBiomeCount();
			}
		}
		// When no switch happened this frame, oldObjects is null and only an empty array triggers
		// a reset. If the roll chose the current biome, an empty biome, or forceBiome's -1,
		// biomeCount is reset to 0 and another roll happens next frame.
		if (terrainObjects.Length==0 || oldObjects==terrainObjects) {
			biomeCount=0;
		}
	}

	/// <summary>
	/// Random.Range(18, 24) gives 18 to 23 blocks. The first spawn then brings biomeCount to
	/// origBiomeCount-1, which selects the entrance block.
	/// </summary>
	public void  updateBiomeCount (){
		biomeCount=Random.Range(18, 24);
		origBiomeCount=biomeCount;
		PlayerPrefs.SetInt("biomeCount"+saveNum, biomeCount);
		PlayerPrefs.SetString("currentBiome"+saveNum, currentBiome);
	}

	/// <summary>
	/// Counters drop before the choice. If no block comes out, biomeCount is restored and the
	/// method calls itself again, while the other counters keep falling on each attempt. Example:
	/// with origBiomeCount 20, spawns leave biomeCount at 19 (entrance), 18 down to 1 (normal
	/// blocks) and then 0 (exit).
	/// </summary>
	public void  spawnNewBlock ( int withId  ){
		if (lastEndObj!=null) {
			lastEndPosition=lastEndObj.transform.position;
		}
		GameObject newBlock=null;
		if (testBlock==null) {
			biomeCount--;
			elderCount--;
			saveCount--;
			uncommonCount--;
			questCount--;
			if (!isMultiplayer) {
				altarCount--;
			} else {
				altarCount=100;
			}
			PlayerPrefs.SetInt("saveCount"+saveNum, saveCount);
			PlayerPrefs.SetInt("elderCount"+saveNum, elderCount);
			PlayerPrefs.SetInt("uncommonCount"+saveNum, uncommonCount);
			PlayerPrefs.SetInt("altarCount"+saveNum, altarCount);
			PlayerPrefs.SetInt("questCount"+saveNum, questCount);
			PlayerPrefs.SetInt("biomeCount"+saveNum, biomeCount);
			PlayerPrefs.SetString("currentBiome"+saveNum, currentBiome);
			newBlock=null;
			int i=0;
			int j=0;
			// 0 selects the exit block, origBiomeCount-1 the entrance block, and anything else the
			// normal choice.
			if (biomeCount!=0) {
				if (biomeCount!=origBiomeCount-1) {
					bool canSpawnNormal=true;
					float darkKarma=PlayerPrefs.GetFloat("darkKarma"+saveNum);
					float lightKarma=PlayerPrefs.GetFloat("lightKarma"+saveNum);
					float darkPowerRank=PlayerPrefs.GetInt("darkPowerRank"+saveNum)*1f;
					float lightPowerRank=PlayerPrefs.GetInt("lightPowerRank"+saveNum)*1f;
					int powerLimit=PlayerPrefs.GetInt("powerLimit"+saveNum);
					GameObject powerPuzzleObj=null;
					// Gives a 1 in 4 chance of trying a statue, and only while this biome has not
					// yet produced one.
					int randPowerNum=Random.Range(0, 4);
					if (randPowerNum==3 && canSpawnStatue) {
						// This is the light share of total karma. The dark statue is picked when a
						// uniform roll exceeds it. With dark 3 and light 1 the share is 0.25, so
						// the dark statue is picked about 75% of the time. The equal case sets 0.5
						// and covers 0/0 when both are 0.
						float lightShare=lightKarma/(darkKarma+lightKarma);
						if (darkKarma==0 && lightKarma!=0) {
							lightShare=1;
						}
						if (darkKarma!=0 && lightKarma==0) {
							lightShare=0;
						}
						if (darkKarma==lightKarma) {
							lightShare=0.5f;
						}
						float chosenOne=Random.Range(0, 1f);
						if (lightShare<chosenOne) {
							// A statue comes back only when the current biome has the one for this
							// rank. Otherwise the result is null and the normal choice below still
							// runs.
							powerPuzzleObj=checkForDarkPower((int)darkPowerRank);
							if (powerPuzzleObj!=null) {
								if (!isMultiplayer) {
									newBlock=(GameObject)Instantiate(powerPuzzleObj, lastEndPosition, Quaternion.Euler(0, 0, 0));
								} else {
									newBlock=(GameObject)Network.Instantiate(powerPuzzleObj, lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
								}
								canSpawnNormal=false;
								canSpawnStatue=false;
							}
						} else {
							powerPuzzleObj=checkForLightPower((int)lightPowerRank);
							if (powerPuzzleObj!=null) {
								if (!isMultiplayer) {
									newBlock=(GameObject)Instantiate(powerPuzzleObj, lastEndPosition, Quaternion.Euler(0, 0, 0));
								} else {
									newBlock=(GameObject)Network.Instantiate(powerPuzzleObj, lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
								}
								canSpawnNormal=false;
								canSpawnStatue=false;
							}
						}
					}
					if (canSpawnNormal) {
						// The roll is 0 to 20. 0 and 1 allow uncommon, 2 save, 3 to 5 quest, 6 and
						// up puzzle, 7 also altar, 8 to 11 less-common and 12 and up common.
						// Puzzle prefabs therefore share the pool with rolls 7 to 20. Example: a
						// roll of 9 in a biome with two less-common and one puzzle prefab gives
						// three equal candidates.
						int getRandNum=Random.Range(0, 21);
						var spawnArray=new UnityScript.Lang.Array();
						string type=null;
						if (getRandNum>=0 && getRandNum<=1 && uncommonCount<=0) {
							j=0;
							while ( j<terrainObjects.Length  ){
								int hasSave=terrainObjects[j].name.IndexOf("-uncommon-");
								if (hasSave!=-1) {
									spawnArray.Add(terrainObjects[j]);
									// The counter resets only when at least one matching prefab
									// exists. Otherwise it stays at or below 0 and stays
									// available.
									uncommonCount=8;
									PlayerPrefs.SetInt("uncommonCount"+saveNum, uncommonCount);
									type="Uncommon";
								}
								j++;
							}
						}

						if (getRandNum==2 && saveCount<=0) {
							j=0;
							while ( j<terrainObjects.Length  ){
								int hasSave=terrainObjects[j].name.IndexOf("save");
								if (hasSave!=-1) {
									spawnArray.Add(terrainObjects[j]);
									saveCount=10;
									PlayerPrefs.SetInt("saveCount"+saveNum, saveCount);
									type="Save";
								}
								j++;
							}
						}

						// Single player asks for the block of the current quest stage, while
						// multiplayer always asks for the elder block.
						if (getRandNum>=3 && getRandNum<=5 && questCount<=0) {
							GameObject questBlockObj=null;
							if (!isMultiplayer) {
								questBlockObj=getQuestBlock();
							} else {
								questBlockObj=getElderBlock();
							}
							if (questBlockObj!=null) {
								spawnArray.Add(questBlockObj);
								type="Quest";
							}
						}

						if (getRandNum>=6) {
							j=0;
							while ( j<terrainObjects.Length  ){
								int hasPuzzle=terrainObjects[j].name.IndexOf("-puzzle");
								if (hasPuzzle!=-1) {
									spawnArray.Add(terrainObjects[j]);
									type="Puzzle";
								}
								j++;
							}
						}

						// Besides roll 7, an altar needs the counter at 0 or below, an unfinished
						// game and a relicStage above 0.
						if (getRandNum==7 && altarCount<=0 && gameFinished==0 && PlayerPrefs.GetInt("relicStage"+saveNum)>0) {
							j=0;
							while ( j<terrainObjects.Length  ){
								int hasSpecial=terrainObjects[j].name.IndexOf("-altar");
								if (hasSpecial!=-1) {
									spawnArray.Add(terrainObjects[j]);
									altarCount=20;
									PlayerPrefs.SetInt("altarCount"+saveNum, altarCount);
									type="Altar";
								}
								j++;
							}
						}
						
						if (getRandNum>=8 && getRandNum<=11) {
							j=0;
							while ( j<terrainObjects.Length  ){
								int hasRandom=terrainObjects[j].name.IndexOf("-lesscommon");
								if (hasRandom!=-1) {
									spawnArray.Add(terrainObjects[j]);
									type="Less Common";
								}
								j++;
							}
						}
						
						if (getRandNum>11) {
							j=0;
							while ( j<terrainObjects.Length  ){
								int hasRandom=terrainObjects[j].name.IndexOf("-common-");
								if (hasRandom!=-1) {
									spawnArray.Add(terrainObjects[j]);
									type="Common";
								}
								j++;
							}
						}
						
						bool canGo=true;
						var matched=-1;
						GameObject tempBlock=null;
						int randNum=0;
						// Picks a uniform index into the pool. With one candidate the branch below
						// uses index 0 directly.
						randNum=Random.Range(0, spawnArray.length);
						int matchBlockPickup=PlayerPrefs.GetInt("matchesPickup"+saveNum);
						// Two prefabs are gated by matchesPickup: the train is skipped when it is
						// 1 and the iceberg when it is 0. Names containing "dash" need dashPower
						// 1. In this many-candidate branch multiplayer never places them, though
						// the one-candidate branch does. Any skip leaves newBlock null and leads
						// to the retry below.
						if (spawnArray.length!=0 && spawnArray.length != 1) {
							tempBlock= spawnArray[randNum] as GameObject;
							if (tempBlock.name=="desert-uncommon-large06train" && matchBlockPickup==1) {
								randNum=0;
								canGo=false;
								print("train block stopped from spawning");
							}
							if (tempBlock.name=="snow-uncommon-iceberg-large05" && matchBlockPickup==0) {
								randNum=0;
								canGo=false;
								print("whale block stopped from spawning");
							}
							matched=tempBlock.name.IndexOf("dash");
							if (canGo) {
								if (matched==-1) {
									if (!isMultiplayer) {
										newBlock=(GameObject)Instantiate(spawnArray[randNum] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0));
									} else {
										newBlock=(GameObject)Network.Instantiate(spawnArray[randNum] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
									}
								} else {
									if (PlayerPrefs.GetInt("dashPower"+saveNum)==1) {
										if (!isMultiplayer) {
											newBlock=(GameObject)Instantiate(spawnArray[randNum] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0));
										} else {
											print("DASH BLOCK CAME UP IN MULTIPLAYER, RETRYING");
										}
									} else {
										print("BLOCK THAT REQUIRES DASH SHOWED UP. HAVE TO RETRY.");
									}
								}
							}
						}
						if (spawnArray.length == 1) {
							canGo=true;
							tempBlock=spawnArray[0] as GameObject;
							if (tempBlock.name=="desert-uncommon-large06train" && matchBlockPickup==1) {
								randNum=0;
								canGo=false;
								print("train block stopped from spawning");
							}
							if (tempBlock.name=="snow-uncommon-iceberg-large05" && matchBlockPickup==0) {
								randNum=0;
								canGo=false;
								print("whale block stopped from spawning");
							}
							matched=tempBlock.name.IndexOf("dash");
							if (canGo) {
								if (matched==-1) {
									if (!isMultiplayer) {
										newBlock=(GameObject)Instantiate(spawnArray[0] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0));
									} else {
										newBlock=(GameObject)Network.Instantiate(spawnArray[0] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
									}
								} else {
									if (PlayerPrefs.GetInt("dashPower"+saveNum)==1) {
										if (!isMultiplayer) {
											newBlock=(GameObject)Instantiate(spawnArray[0] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0));
										} else {
											newBlock=(GameObject)Network.Instantiate(spawnArray[0] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
										}
									} else {
										print("BLOCK THAT REQUIRES DASH SHOWED UP. HAVE TO RETRY");
									}
								}
							}
						}
						// type stays null when every category's conditions failed. Otherwise it
						// names the last category whose search found nothing.
						if (spawnArray.length==0) {
							if (type==null) {
								print("No block was chosen. Requirements were not met for given type.");
							} else {
								print("Failed to choose "+type+" block.");
							}
						}
					}
				} else {
					// Entrance path: newBlock ends up as the last prefab whose name contains
					// "entrance". A biome with none leaves it null and the method retries.
					j=0;
					while ( j<terrainObjects.Length  ){
						int hasEntrance=terrainObjects[j].name.IndexOf("entrance");
						if (hasEntrance!=-1) {
							if (!isMultiplayer) {
								newBlock=(GameObject)Instantiate(terrainObjects[j], lastEndPosition, Quaternion.Euler(0, 0, 0));
							}else{
								newBlock=(GameObject)Network.Instantiate(terrainObjects[j], lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
							}
						}
						j++;
					}
				}
			} else {
				// Exit path, used when biomeCount reaches 0. Matching follows the same rules as
				// the entrance search.
				j=0;
				while ( j<terrainObjects.Length  ){
					int hasExit=terrainObjects[j].name.IndexOf("exit");
					if (hasExit!=-1) {
						if (!isMultiplayer) {
							newBlock=(GameObject)Instantiate(terrainObjects[j], lastEndPosition, Quaternion.Euler(0, 0, 0));
						}else{
							newBlock=(GameObject)Network.Instantiate(terrainObjects[j], lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
						}
					}
					j++;
				}
			}
			// Records the id, parents the block and sends the id to its scripts. It then moves the
			// block so Start Point lands on lastEndPosition. Since the block is unrotated,
			// subtracting Start Point's local offset works (at unit scale). Example: end (111.5,
			// 0, 0) and Start Point local (-18, 2, 0) put the block at (129.5, -2, 0).
			if (newBlock!=null) {
				usedObjects.Add(withId);
				newBlock.transform.parent=terrain.transform;
				newBlock.BroadcastMessage("receiveId", withId, SendMessageOptions.DontRequireReceiver);
				GameObject startBlock=newBlock.transform.Find("Start Point").gameObject;
				newBlock.transform.position=lastEndPosition-startBlock.transform.localPosition;
				float keepZ=0;
				Vector3 blockPos=newBlock.transform.position;
				// Forces z to 0 so every block stays in one plane, whatever z the previous end
				// point had.
				blockPos.z=keepZ;
				newBlock.transform.position=blockPos;
				GameObject theBlockEnd=newBlock.transform.Find("End Point").gameObject;
				// The new End Point becomes the anchor for the next call. It is saved so Start can
				// tell that a position exists.
				lastEndPosition=theBlockEnd.transform.position;
				lastEndObj=theBlockEnd;
				PlayerPrefs.SetFloat("lastPosX"+saveNum, theBlockEnd.transform.position.x);
				PlayerPrefs.SetFloat("lastPosY"+saveNum, theBlockEnd.transform.position.y);
				BroadcastMessage("replaceLastPos", theBlockEnd.transform.position, SendMessageOptions.DontRequireReceiver);
				// Builds a record such as "<5><type>name(Clone)</type><x>..</x>...</5>". loadBlock
				// parses this format.
				theString="<"+withId+"><type>"+newBlock.transform.name.ToString()+"</type><x>"+newBlock.transform.position.x+"</x><y>"+newBlock.transform.position.y+"</y><z>"+newBlock.transform.position.z+"</z></"+withId+">";
				BroadcastMessage("CreateXML", theString, SendMessageOptions.DontRequireReceiver);
			} else {
				// Undoes this call's decrement, so the retry lands on the same biomeCount and, for
				// example, still picks the entrance.
				biomeCount++;
				spawnNewBlock(withId);
			}
		} else {
			// The test block skips the counters, usedObjects, lastEndObj and the replaceLastPos
			// broadcast. It is only positioned, saved and recorded.
			if (!isMultiplayer) {
				newBlock=(GameObject)Instantiate(testBlock, lastEndPosition, Quaternion.Euler(0, 0, 0));
				
			} else {
				newBlock=(GameObject)Network.Instantiate(testBlock, lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
			}
			testBlock=null;
			newBlock.transform.parent=terrain.transform;
			newBlock.BroadcastMessage("receiveId", withId, SendMessageOptions.DontRequireReceiver);
			GameObject startBlock=newBlock.transform.Find("Start Point").gameObject;
			newBlock.transform.position=lastEndPosition-startBlock.transform.localPosition;
			float keepZ=0;
			Vector3 blockPos=newBlock.transform.position;
			blockPos.z=keepZ;
			newBlock.transform.position=blockPos;
			GameObject theBlockEnd=newBlock.transform.Find("End Point").gameObject;
			lastEndPosition=theBlockEnd.transform.position;
			PlayerPrefs.SetFloat("lastPosX"+saveNum, theBlockEnd.transform.position.x);
			PlayerPrefs.SetFloat("lastPosY"+saveNum, theBlockEnd.transform.position.y);
			theString="<"+withId+"><type>"+newBlock.transform.name.ToString()+"</type><x>"+newBlock.transform.position.x+"</x><y>"+newBlock.transform.position.y+"</y><z>"+newBlock.transform.position.z+"</z></"+withId+">";
			BroadcastMessage("CreateXML", theString, SendMessageOptions.DontRequireReceiver);
			newBlock=null;
		}
	}

	/// <summary>
	/// Coroutine that places one saved record, parsing each field by tag positions rather than with
	/// an XML parser.
	/// </summary>
	public System.Collections.IEnumerator  loadBlock ( string blockInfo  ){
		int type1=blockInfo.IndexOf("<type>");
		int type2=blockInfo.IndexOf("</type>");
		// The length drops 13 characters: 6 for "<type>" and 7 for "(Clone)". So
		// "<type>orchard-elder01(Clone)</type>" yields "orchard-elder01", the prefab's name.
		string blockType=blockInfo.Substring(type1+6,(type2-type1)-13);
		int blockNumber=-1;
		int i=0;
		while ( i<allTerrain.Length  ){
			string objectName=allTerrain[i].name;
			if (objectName==blockType) {
				blockNumber=i;
				// Setting i to the length ends the loop at the first match.
				i=allTerrain.Length;
			}
			i++;
		}
		if (blockNumber==-1) {
			print("NO BLOCK WAS FOUND WHEN LOOKING TO LOAD A NEW BLOCK");
		}
		int x1=blockInfo.IndexOf("<x>");
		int x2=blockInfo.IndexOf("</x>");
		string blockX=blockInfo.Substring(x1+3,(x2-x1)-3);
		float xFloat=UnityScript.Lang.UnityBuiltins.parseFloat( blockX  );
		int y1=blockInfo.IndexOf("<y>");
		int y2=blockInfo.IndexOf("</y>");
		string blockY=blockInfo.Substring(y1+3,(y2-y1)-3);
		float yFloat=UnityScript.Lang.UnityBuiltins.parseFloat( blockY  );
		int z1=blockInfo.IndexOf("<z>");
		int z2=blockInfo.IndexOf("</z>");
		string blockZ=blockInfo.Substring(z1+3,(z2-z1)-3);
		float zFloat=UnityScript.Lang.UnityBuiltins.parseFloat( blockZ  );
		int bracket1=blockInfo.IndexOf("<");
		int bracket2=blockInfo.IndexOf(">");
		// Assumes the record starts with "<", so bracket1 is 0 and the length bracket2-1 covers
		// the id. Example: "<12>..." gives bracket2 3 and Substring(1, 2) gives "12".
		string idString=blockInfo.Substring(bracket1+1,bracket2-1);
		int id=UnityScript.Lang.UnityBuiltins.parseInt( idString  );
		// Covers a call that arrives before Start has created the list.
		if (usedObjects==null) {
			usedObjects=new UnityScript.Lang.Array(new object[]{0,1,2});
		}
		i=0;
		// An id already in the list becomes -1 and nothing is placed. This includes 0, 1 and 2,
		// which the list holds from the start.
		while ( i<usedObjects.length  ){
			object arrayObj=usedObjects[i];
			if (System.Object.Equals(arrayObj, id)) {
				id=-1;
				i=usedObjects.length;
			}
			i++;
		}
		if (id!=-1) {
			usedObjects.Add(id);
			GameObject newBlock=null;
			if (!isMultiplayer) {
				newBlock=(GameObject)Instantiate(allTerrain[blockNumber], new Vector3{x=xFloat,y=yFloat,z=zFloat}, Quaternion.Euler(0, 0, 0));
			}else{
				newBlock=(GameObject)Network.Instantiate(allTerrain[blockNumber], new Vector3{x=xFloat,y=yFloat,z=zFloat}, Quaternion.Euler(0, 0, 0), 0);
			}
			// Each loaded block becomes the chain end, so after loading in order the next spawn
			// continues from the last record.
			GameObject blockEnd=newBlock.transform.Find("End Point").gameObject;
			lastEndObj=blockEnd;
			newBlock.transform.parent=terrain.transform;
			newBlock.BroadcastMessage("receiveId", id, SendMessageOptions.DontRequireReceiver);
			// Waits 0.1 seconds before sending alreadyUsed. The null check covers a block
			// destroyed during that wait.
			yield return new WaitForSeconds(0.1f);
			if (newBlock!=null) {
				newBlock.BroadcastMessage("alreadyUsed", SendMessageOptions.DontRequireReceiver);
			}
			// Only the two train blocks move the player, and only when this is the block saved as
			// the player's.
			if (id==PlayerPrefs.GetInt("playerBlock"+saveNum)) {
				if (allTerrain[blockNumber].name=="desert-uncommon-large06train" || allTerrain[blockNumber].name=="desert-uncommon-large07train") {
					repositionPlayer();
				}
			}
		}
	}

	/// <summary>
	/// Frees an id so a later loadBlock accepts that record again.
	/// </summary>
	public void  removeBlockId ( int theId  ){
		int i=0;
		while ( i<usedObjects.length  ){
			object tempObj=usedObjects[i];
			if (System.Object.Equals(theId, tempObj)) {
				usedObjects.RemoveAt(i);
			}
			i++;
		}
	}

	/// <summary>
	/// Ranks 0 to 4 each map to one statue name. Only the current biome is searched, the last match
	/// in the array wins, and any other rank or a missing statue returns null.
	/// </summary>
	public GameObject checkForDarkPower ( int darkPowerRank  ){
		print("DARK POWER PUZZLE SEARCHING: "+darkPowerRank);
		GameObject powerPuzzleBlock=null;
		int j=0;
		int hasPowerBlock=0;
		if (darkPowerRank==0) {
			j=0;
			while ( j<terrainObjects.Length  ){
				hasPowerBlock=terrainObjects[j].name.IndexOf("cave-statue-fire");
				if (hasPowerBlock!=-1) {
					powerPuzzleBlock=terrainObjects[j];
				}
				j++;
			}
		}
		if (darkPowerRank==1) {
			j=0;
			while ( j<terrainObjects.Length  ){
				hasPowerBlock=terrainObjects[j].name.IndexOf("snow-statue-ice");
				if (hasPowerBlock!=-1) {
					powerPuzzleBlock=terrainObjects[j];
				}
				j++;
			}
		}
		if (darkPowerRank==2) {
			j=0;
			while ( j<terrainObjects.Length  ){
				hasPowerBlock=terrainObjects[j].name.IndexOf("orchard-statue-hailstorm");
				if (hasPowerBlock!=-1) {
					powerPuzzleBlock=terrainObjects[j];
				}
				j++;
			}
		}
		if (darkPowerRank==3) {
			j=0;
			while ( j<terrainObjects.Length  ){
				hasPowerBlock=terrainObjects[j].name.IndexOf("desert-statue-fireshield");
				if (hasPowerBlock!=-1) {
					powerPuzzleBlock=terrainObjects[j];
				}
				j++;
			}
		}
		if (darkPowerRank==4) {
			j=0;
			while ( j<terrainObjects.Length  ){
				hasPowerBlock=terrainObjects[j].name.IndexOf("snow-statue-lightning");
				if (hasPowerBlock!=-1) {
					powerPuzzleBlock=terrainObjects[j];
				}
				j++;
			}
		}
		return powerPuzzleBlock;
	}

	/// <summary>
	/// Same lookup as checkForDarkPower with the light statue names. Only ranks 0 to 4 can return a
	/// block.
	/// </summary>
	public GameObject checkForLightPower ( int lightPowerRank  ){
		print("LIGHT POWER PUZZLE SEARCHING");
		GameObject powerPuzzleBlock=null;
		int j=0;
		int hasPowerBlock=0;
		if (lightPowerRank==0) {
			j=0;
			while ( j<terrainObjects.Length  ){
				hasPowerBlock=terrainObjects[j].name.IndexOf("cliff-statue-light");
				if (hasPowerBlock!=-1) {
					powerPuzzleBlock=terrainObjects[j];
				}
				j++;
			}
		}
		if (lightPowerRank==1) {
			j=0;
			while ( j<terrainObjects.Length  ){
				hasPowerBlock=terrainObjects[j].name.IndexOf("jungle-statue-vine");
				if (hasPowerBlock!=-1) {
					powerPuzzleBlock=terrainObjects[j];
				}
				j++;
			}
		}
		if (lightPowerRank==2) {
			j=0;
			while ( j<terrainObjects.Length  ){
				hasPowerBlock=terrainObjects[j].name.IndexOf("swamp-statue-teleport");
				if (hasPowerBlock!=-1) {
					powerPuzzleBlock=terrainObjects[j];
				}
				j++;
			}
		}
		if (lightPowerRank==3) {
			j=0;
			while ( j<terrainObjects.Length  ){
				hasPowerBlock=terrainObjects[j].name.IndexOf("orchard-statue-divine");
				if (hasPowerBlock!=-1) {
					powerPuzzleBlock=terrainObjects[j];
				}
				j++;
			}
		}
		if (lightPowerRank==4) {
			j=0;
			while ( j<terrainObjects.Length  ){
				hasPowerBlock=terrainObjects[j].name.IndexOf("desert-statue-tame");
				if (hasPowerBlock!=-1) {
					powerPuzzleBlock=terrainObjects[j];
				}
				j++;
			}
		}
		return powerPuzzleBlock;
	}

	/// <summary>
	/// Maps the saved quest number and stage to a name keyword. The pairs are mutually exclusive,
	/// so at most one condition sets it. On a match it sets questCount to 10 and delays altars by 5
	/// more spawns. With no keyword, or none in this biome, it returns null and questCount keeps
	/// falling toward the forced switch in Update.
	/// </summary>
	public GameObject getQuestBlock (){
		print("Started looking for a quest block...");
		int questNum=PlayerPrefs.GetInt("questNum"+saveNum);
		int questStage=PlayerPrefs.GetInt("questStage"+saveNum);
		string blockKeyword=null;
		if ((questNum==1 && questStage==2) || (questNum==2 && questStage==1)) {
			blockKeyword="hermit";
		}
		if (questNum==2 && questStage==3) {
			blockKeyword="elder01";
		}
		if (questNum==3 && questStage==1) {
			blockKeyword="leap";
		}
		if ((questNum==3 && questStage==2) || (questNum==4 && questStage==1)) {
			blockKeyword="sadwoman";
		}
		if ((questNum==4 && questStage==2) || (questNum==5 && questStage==1)) {
			blockKeyword="priest";
		}
		if (questNum==5 && questStage==2) {
			blockKeyword="ghost";
		}
		if (questNum==6 && questStage==1) {
			blockKeyword="oasis";
		}
		if (questNum==6 && questStage==2) {
			blockKeyword="ghost";
		}
		if (questNum==6 && questStage==3) {
			blockKeyword="elder01";
		}
		if (questNum==7 && questStage==1) {
			blockKeyword="turtle";
		}
		if (questNum==8 && questStage==1) {
			blockKeyword="elder01";
		}
		if ((questNum==8 && questStage==2) || (questNum==9 && questStage==1)) {
			blockKeyword="witch1";
		}
		if ((questNum==9 && questStage==2) || (questNum==10 && questStage==1)) {
			blockKeyword="witch2";
		}
		if ((questNum==10 && questStage==2) || (questNum==11 && questStage==1)) {
			// The leading hyphen keeps this keyword from matching names that only contain "sub" in
			// some other position.
			blockKeyword="-sub";
		}
		if (questNum==11 && questStage==2) {   
			blockKeyword="elder01";
		}
		if (questNum==12 && questStage==1) {
			blockKeyword="deer-rescue";
		}
		if (questNum==12 && questStage==2) {   
			blockKeyword="eagle";
		}
		if (questNum==13 && questStage==1 && gameFinished==0) {
			blockKeyword="altar";
		}
		GameObject theQuestBlock=null;
		int j=0;
		int hasQuestBlock=0;
		if (blockKeyword!=null && blockKeyword!=string.Empty) {
			j=0;
			while ( j<terrainObjects.Length  ){
				hasQuestBlock=terrainObjects[j].name.IndexOf(blockKeyword);
				if (hasQuestBlock!=-1) {
					theQuestBlock=terrainObjects[j];
					questCount=10;
					altarCount+=5;
					PlayerPrefs.SetInt("altarCount"+saveNum, altarCount);
					PlayerPrefs.SetInt("questCount"+saveNum, questCount);
					print("Found quest block: "+theQuestBlock.name+" - Should spawn now!");
					return theQuestBlock;
				}
				j++;
			}
		} else {
			print("GOT STUCK WHEN LOOKING FOR QUEST. GAME BREAKING");
			return null;
		}
		return theQuestBlock;
	}

	public GameObject getElderBlock (){
		string keyword=null;
		keyword="elder01";
		GameObject theElderBlock=null;
		int j=0;
		int hasElderBlock=0;
		j=0;
		while ( j<terrainObjects.Length  ){
			hasElderBlock=terrainObjects[j].name.IndexOf(keyword);
			if (hasElderBlock!=-1) {
				theElderBlock=terrainObjects[j];
				questCount=50;
				PlayerPrefs.SetInt("questCount"+saveNum, questCount);
				print("Found elder block: "+theElderBlock.name+" - Should spawn now!");
				return theElderBlock;
			}
			j++;
		}
		return theElderBlock;
	}
	
	/// <summary>
	/// Returns a biome index for Update. Each case stores index+1, and the final decrement yields 0
	/// to 6. Random.Range(1, 7) gives 1 to 6, so random cases pick 0 to 5 and never jungle.
	/// Example: quest 7 stage 1 gives 4, then 3, which is cave. A stage with no case gives -1,
	/// which matches no biome, so Update resets and rolls normally next frame.
	/// </summary>
	public int forceBiome (){
		print("Forcing a biome to spawn next");
		canSpawnStatue=true;
		int questNum=PlayerPrefs.GetInt("questNum"+saveNum);
		int questStage=PlayerPrefs.GetInt("questStage"+saveNum);
		int forceMe=0;
		if ((questNum==1 && questStage==2) || (questNum==2 && questStage==1)) {
			forceMe=2;
		}
		if (questNum==2 && questStage==3) {
			forceMe=Random.Range(1, 7);
		}
		if (questNum==3 && questStage==1) {
			forceMe=2;
		}
		if ((questNum==3 && questStage==2) || (questNum==4 && questStage==1)) {
			forceMe=6;
		}
		if ((questNum==4 && questStage==2) || (questNum==5 && questStage==1)) {
			forceMe=3;
		}
		if (questNum==5 && questStage==2) {
			forceMe=3;
		}
		if (questNum==6 && questStage==1) {
			forceMe=6;
		}
		if (questNum==6 && questStage==2) {
			forceMe=3;
		}
		if (questNum==6 && questStage==3) {
			forceMe=Random.Range(1, 7);
		}
		if (questNum==7 && questStage==1) {
			forceMe=4;
		}
		if (questNum==8 && questStage==1) {
			forceMe=Random.Range(1, 7);
		}
		if ((questNum==8 && questStage==2) || (questNum==9 && questStage==1)) {
			forceMe=4;
		}
		if ((questNum==9 && questStage==2) || (questNum==10 && questStage==1)) {
			forceMe=1;
		}
		if ((questNum==10 && questStage==2) || (questNum==11 && questStage==1)) {
			forceMe=2;
		}
		if (questNum==11 && questStage==2) {
			forceMe=Random.Range(1, 7);
		}
		if (questNum==12 && questStage==1) {
			forceMe=5;
		}
		if (questNum==12 && questStage==2) {
			forceMe=2;
		}
		if (questNum==13 && questStage==1) {
			forceMe=Random.Range(1, 7);
		}
		forceMe--;
		return forceMe;
	}

	/// <summary>
	/// Game mode 1 uses the save-point block id, and other modes use the player's block id. The id
	/// is broadcast through the terrain hierarchy to any block with returnMatchId.
	/// </summary>
	public void  repositionPlayer (){
		int theGameMode=PlayerPrefs.GetInt("gameMode"+saveNum);
		int playerBlock=0;
		if (theGameMode==1) {
			playerBlock=PlayerPrefs.GetInt("saveBlock"+saveNum);
		} else {
			playerBlock=PlayerPrefs.GetInt("playerBlock"+saveNum);
		}
		terrain.BroadcastMessage("returnMatchId", playerBlock, SendMessageOptions.DontRequireReceiver);

	}

	/// <summary>
	/// Moves the object tagged Player to 2 units right and 6 up from the given position. Does
	/// nothing when no such object exists.
	/// </summary>
	public void  matchedId ( Vector3 pos  ){
		GameObject thePlayer=GameObject.FindGameObjectWithTag("Player");
		if ((thePlayer!=null)) {
			thePlayer.transform.position=pos+new Vector3(2,6,0);
		}
	}
}
