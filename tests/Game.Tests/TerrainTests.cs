/*
 * Drives the endless-terrain code through a simulated scene. Helpers build 37-unit block prefabs,
 * a mainLevel-like hierarchy, a player and slot 1's save file. Each test runs frames with
 * Host.Run, then checks which block ids sit under "Terrain", their names and x positions, and the
 * slot-1 PlayerPrefs keys. Setup order matters: SaveFile and playerBlock1 are written before Level
 * builds the generators, so the level finds them once frames run. The spawn-rule tests seed
 * UnityEngine.Random first, so biome and block choices repeat from run to run.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// The save file and the endless terrain: xmlManager and mainTerrain under Generators/MainTerrain,
/// the blocks they build (blockId, contentSpawner, elderManager, ...) and playerLocation.
public class TerrainTests
{
	/// <summary>
	/// Length of every test block along x. SaveFile puts block i at i * Len, so blocks meet end to
	/// end; for example, block 9 sits at 333.
	/// </summary>
	const float Len = 37f;
	/// <summary>
	/// How far Start Point sits in from a block's origin. End Point is at Len + Lead, so a block
	/// joined after block 13 should have its Start Point at 14 * Len + Lead = 519.
	/// </summary>
	const float Lead = 1f;

	// A block prefab as the game's are made: blockId on the root, "Start Point" and "End Point"
	// children (the start a little in), and the ground that playerLocation's ray meets.
	static GameObject Block(string name, params GameObject[] children)
	{
		GameObject b = Scene.Make(name, typeof(blockId));
		Scene.Child(b, "Start Point").transform.localPosition = new Vector3(Lead, 0, 0);
		Scene.Child(b, "End Point").transform.localPosition = new Vector3(Len + Lead, 0, 0);
		// The ground box spans x 0 to Len and y -1 to 0 in block space, and z -2 to 2. A player at
		// y 1 over any x inside the block is above it.
		Collider ground = Scene.Child(b, "Ground", typeof(MeshCollider)).GetComponent<Collider>();
		ground.size = new Vector3(Len, 1, 4);
		ground.center = new Vector3(Len / 2, -0.5f, 0);
		// Children are reparented before the block becomes a prefab, so every clone carries them;
		// the rebuild test puts its matches pickup in this way.
		foreach (GameObject c in children) c.transform.parent = b.transform;
		return Host.Prefab(b);
	}

	internal static GameObject[] Orchard()
	{
		// Entrance, common and exit for the orchard. A new block after the saved ones is expected
		// to be the entrance, and a biome's end the exit.
		return new[] { Block("orchard-entrance01"), Block("orchard-common-large02"), Block("orchard-exit01") };
	}

	// mainLevel as the scene holds it: Generators/MainTerrain with mainTerrain and xmlManager,
	// Terrain, GUI/Inventory and achievementManager.
	internal static mainTerrain Level(GameObject[] orchard, GameObject[] cliff = null)
	{
		// xmlManager and mainTerrain share the MainTerrain object, and mt.xmlScript is pointed at
		// that same xmlManager.
		GameObject main = Scene.Child(Scene.Make("Generators"), "MainTerrain", typeof(xmlManager), typeof(mainTerrain));
		mainTerrain mt = main.GetComponent<mainTerrain>();
		GameObject[] none = new GameObject[0];
		mt.xmlScript = main.GetComponent<xmlManager>();
		mt.terrain = Scene.Make("Terrain");
		mt.orchardTerrain = orchard;
		mt.cliffTerrain = cliff ?? none;
		// Biomes a test does not supply get an empty array rather than null.
		mt.swampTerrain = mt.snowTerrain = mt.caveTerrain = mt.desertTerrain = mt.jungleTerrain = none;
		Scene.Child(Scene.Make("GUI"), "Inventory", typeof(inventoryManager));
		Scene.Make("achievementManager", typeof(achievementManager));
		return mt;
	}

	static GameObject Player(float x)
	{
		// y 1 is above a block's ground (top at y 0), and z 0.5 is inside its 4-unit depth.
		return Scene.Player(new Vector3(x, 1, 0.5f), typeof(playerLocation));
	}

	// Slot 1's save file with blocks 0..count-1 laid end to end, as spawnNewBlock records them.
	internal static string SaveFile(int count)
	{
		Scene.SaveFolder();
		// Selects slot 1, so the keys the tests read all end in 1 (playerBlock1, currentBlock1,
		// saveX1, ...).
		PlayerPrefs.SetInt("saveNum", 1);
		// One line per block: a tag named by the id, the clone name as type, then x, y and z. With
		// count 3 the x values are 0, 37 and 74.
		string text = string.Concat(Enumerable.Range(0, count).Select(i =>
			"<" + i + "><type>orchard-common-large02(Clone)</type><x>" + i * Len + "</x><y>0</y><z>0</z></" + i + ">\n"));
		// The file for slot 1 lives in persistentDataPath as SaveData1.xml.
		string path = Application.persistentDataPath + "/SaveData1.xml";
		File.WriteAllText(path, text);
		return path;
	}

	static Dictionary<int, GameObject> Blocks()
	{
		Dictionary<int, GameObject> found = new Dictionary<int, GameObject>();
		Transform terrain = GameObject.Find("Terrain").transform;
		// Keys each child of Terrain by its blockId's aee value. A repeated value would keep only
		// the later child.
		for (int i = 0; i < terrain.childCount; i++) found[terrain.GetChild(i).GetComponent<blockId>().aee] = terrain.GetChild(i).gameObject;
		return found;
	}

	[Fact]
	public void EnteringMainLevelRebuildsTheSevenBlocksAroundTheSavedOne()
	{
		Host.Reset();
		SaveFile(14);
		// Player saved on block 10. The file holds ids 0 to 13.
		PlayerPrefs.SetInt("playerBlock1", 10);
		GameObject matches = Scene.Make("matches", typeof(CharacterController), typeof(matchesPickup));
		matches.transform.position = new Vector3(5, 1, 0);
		// The only orchard block carries a matches pickup at x 5, so the test can see whether a
		// rebuilt block keeps it.
		GameObject[] orchard = { Block("orchard-common-large02", matches) };
		// The level is built only when mainLevel loads through Host.LevelLoader, so the rebuild
		// starts from a scene load.
		Host.LevelLoader = name => { if (name == "mainLevel") Level(orchard); };
		Application.LoadLevel("mainLevel");
		Host.Run(0.3f);
		Dictionary<int, GameObject> blocks = Blocks();
		// Seven blocks, from 10 - 3 to 10 + 3.
		Assert.Equal(new[] { 7, 8, 9, 10, 11, 12, 13 }, blocks.Keys.OrderBy(k => k));
		// A rebuilt block takes x from its line in the file: 9 * 37 = 333.
		Assert.Equal(9 * Len, blocks[9].transform.position.x);
		Assert.Equal("orchard-common-large02(Clone)", blocks[9].name);
		// A revisited block is told it was used: its pickup is gone.
		Assert.Null(blocks[9].transform.Find("matches"));
		Scene.NoErrors();
	}

	[Fact]
	public void ASavedBlockMissingFromTheFileFallsBackFourBeforeTheNewest()
	{
		Host.Reset();
		SaveFile(10);
		// Block 20 lies past the file's last id, 9. The test expects block 6 in both playerBlock1
		// and saveBlock1, with blocks 3 to 9 around it.
		PlayerPrefs.SetInt("playerBlock1", 20);
		Level(Orchard());
		Host.Run(0.3f);
		Assert.Equal(6, PlayerPrefs.GetInt("playerBlock1"));
		Assert.Equal(6, PlayerPrefs.GetInt("saveBlock1"));
		Assert.Equal(new[] { 3, 4, 5, 6, 7, 8, 9 }, Blocks().Keys.OrderBy(k => k));
		Scene.NoErrors();
	}

	// The saved world of 14 blocks with the player standing on block 10.
	static GameObject Loaded(GameObject[] orchard, GameObject[] cliff = null)
	{
		SaveFile(14);
		PlayerPrefs.SetInt("playerBlock1", 10);
		Level(orchard, cliff);
		// Five units into block 10, at x 375.
		GameObject player = Player(10 * Len + 5);
		// 0.3 s of frames lets the level rebuild before the caller moves the player.
		Host.Run(0.3f);
		return player;
	}

	static void WalkTo(GameObject player, int block)
	{
		// Places the player 5 units into the given block, then runs 0.3 s so the terrain can
		// follow.
		player.transform.position = new Vector3(block * Len + 5, 1, 0.5f);
		Host.Run(0.3f);
	}

	[Fact]
	public void WalkingRightSpawnsTheNextBlockAndWalkingBackRestoresTheEarlierOnes()
	{
		Host.Reset();
		GameObject player = Loaded(Orchard());
		// Moving from block 10 to 11 shifts the window to 8..14. Block 14 is new, since the file
		// stops at 13.
		WalkTo(player, 11);
		Dictionary<int, GameObject> blocks = Blocks();
		Assert.Equal(new[] { 8, 9, 10, 11, 12, 13, 14 }, blocks.Keys.OrderBy(k => k));
		Assert.Equal("orchard-entrance01(Clone)", blocks[14].name);
		// Its Start Point sits on block 13's End Point.
		Assert.Equal(14 * Len + Lead, blocks[14].transform.Find("Start Point").position.x);
		Assert.Equal(11, PlayerPrefs.GetInt("playerBlock1"));
		// currentBlock1 holds the newest id. lastPosX1 holds block 14's End Point: 15 * 37 + 1 =
		// 556.
		Assert.Equal(14, PlayerPrefs.GetInt("currentBlock1"));
		Assert.Equal(15 * Len + Lead, PlayerPrefs.GetFloat("lastPosX1"));
		// playerX1 follows the player's x: 11 * 37 + 5 = 412.
		Assert.Equal(11 * Len + 5, PlayerPrefs.GetFloat("playerX1"));
		WalkTo(player, 10);
		WalkTo(player, 9);
		// From block 9 the window is 6..12, so 13 and 14 have been removed.
		Assert.Equal(new[] { 6, 7, 8, 9, 10, 11, 12 }, Blocks().Keys.OrderBy(k => k));
		// Block 14 is in the file's text now, so it comes back where it was.
		WalkTo(player, 10);
		WalkTo(player, 11);
		Assert.Equal(14 * Len, Blocks()[14].transform.position.x);
		// Walking back to 11 restores block 14 without raising the newest id.
		Assert.Equal(14, PlayerPrefs.GetInt("currentBlock1"));
		Scene.NoErrors();
	}

	[Fact]
	public void WhenABiomesBudgetRunsOutItsExitComesAndTheNextBiomeStarts()
	{
		Host.Reset();
		// A fixed seed makes the next biome and its budget repeatable. biomeCount1 of 1 is
		// expected to make the next block the orchard exit.
		UnityEngine.Random.InitState(3);
		PlayerPrefs.SetInt("biomeCount1", 1);
		PlayerPrefs.SetString("currentBiome1", "orchard");
		GameObject[] cliff = { Block("cliff-entrance01"), Block("cliff-common-large01"), Block("cliff-exit01") };
		GameObject player = Loaded(Orchard(), cliff);
		WalkTo(player, 11);
		Assert.Equal("orchard-exit01(Clone)", Blocks()[14].name);
		// A second of frames lets the switch to the next biome happen. Its new count is expected
		// between 18 and 23.
		Host.Run(1f);
		Assert.Equal("cliff", PlayerPrefs.GetString("currentBiome1"));
		Assert.InRange(PlayerPrefs.GetInt("biomeCount1"), 18, 23);
		WalkTo(player, 12);
		// The block after the exit opens the cliff biome with its entrance.
		Assert.Equal("cliff-entrance01(Clone)", Blocks()[15].name);
		Scene.NoErrors();
	}

	[Fact]
	public void SavingRewritesTheFileAndInGameMode1TheSavePosition()
	{
		Host.Reset();
		// gameMode1 of 1 is the mode in which saving also moves the save position to the player.
		PlayerPrefs.SetInt("gameMode1", 1);
		PlayerPrefs.SetInt("saveBlock1", 10);
		GameObject player = Loaded(Orchard());
		WalkTo(player, 11);
		// Broadcast from Generators reaches saveTerrainData on MainTerrain, with true as its
		// argument.
		GameObject.Find("Generators").BroadcastMessage("saveTerrainData", true, SendMessageOptions.DontRequireReceiver);
		string text = File.ReadAllText(Application.persistentDataPath + "/SaveData1.xml");
		// The spawned block 14 is written in the same line format that SaveFile uses.
		Assert.Contains("<14><type>orchard-entrance01(Clone)</type><x>" + 14 * Len + "</x><y>0</y><z>0</z></14>", text);
		// lastEndPosition keeps block 14's End Point, 556.
		Assert.Contains("<lastEndPosition><x>" + (15 * Len + Lead) + "</x><y>0</y></lastEndPosition>", text);
		Assert.Equal(11, PlayerPrefs.GetInt("saveBlock1"));
		// saveX1, saveY1 and distanceLeaderboard take the player's spot: x 412 and y 1.
		Assert.Equal(11 * Len + 5, PlayerPrefs.GetFloat("saveX1"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("saveY1"));
		Assert.Equal(11 * Len + 5, PlayerPrefs.GetFloat("distanceLeaderboard"));
		Scene.NoErrors();
	}

	[Fact]
	public void AHardcoreGameOverWipesTheSlotBackToItsStartingBlocks()
	{
		Host.Reset();
		string path = SaveFile(14);
		Level(Orchard());
		// sceneFader needs a GUITexture beside it. One frame runs before doDeleteFade is sent to
		// it.
		GameObject fader = Scene.Make("Fader", typeof(GUITexture), typeof(sceneFader));
		PlayerPrefs.SetInt("questNum1", 5);
		PlayerPrefs.SetInt("bloomSet", 1);
		Host.Frame();
		fader.SendMessage("doDeleteFade");
		Host.Frame();
		// After the wipe the file is three lines, starting with an orchard elder block at id 0.
		Assert.Equal(3, File.ReadAllLines(path).Length);
		Assert.StartsWith("<0><type>orchard-elder01(Clone)</type>", File.ReadAllText(path));
		// playerBlock1 goes to -1 and questNum1 to 0. The global bloomSet keeps its value, and
		// firstTimeLoaded is set to 1.
		Assert.Equal(-1, PlayerPrefs.GetInt("playerBlock1"));
		Assert.Equal(0, PlayerPrefs.GetInt("questNum1"));
		Assert.Equal(1, PlayerPrefs.GetInt("bloomSet"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstTimeLoaded"));
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void FallingOutOfTheWorldPutsThePlayerBackOnTheSavedBlock()
	{
		Host.Reset();
		GameObject player = Loaded(Orchard());
		Scene.GameplayCamera();
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		player.AddComponent<playerControls>();
		// Puts the player 50 units below the ground.
		player.transform.position = new Vector3(10 * Len + 5, -50, 0.5f);
		Host.Run(1.2f);
		// Put 2 right of block 10's origin and 6 up, it has landed on that block's ground.
		Assert.Equal(10 * Len + 2, player.transform.position.x);
		Assert.Equal(1f, player.transform.position.y);
		Scene.NoErrors();
	}

	static GameObject Marker(GameObject parent, string name, float x)
	{
		GameObject m = Scene.Child(parent, name);
		// Markers sit at y 1 in their parent's space, at the x the caller gives.
		m.transform.localPosition = new Vector3(x, 1, 0);
		return m;
	}

	static GameObject Clone(string prefab)
	{
		// Finds a spawned copy by the name Instantiate gives it. GameObject.Find returns null when
		// there is none.
		return GameObject.Find(prefab + "(Clone)");
	}

	[Fact]
	public void ABlocksMarkersTurnIntoRandomFoodEnemiesAndLootByTheirChance()
	{
		Host.Reset();
		GameObject block = Scene.Make("orchard-common-large02", typeof(contentSpawner));
		block.transform.position = new Vector3(100, 0, 0);
		contentSpawner spawner = block.GetComponent<contentSpawner>();
		spawner.food = new[] { Scene.Prefab("apple") };
		spawner.enemies = new[] { Scene.Prefab("fox") };
		spawner.lootContainers = new[] { Scene.Prefab("chest") };
		spawner.food2 = spawner.enemies2 = new GameObject[0];
		// With chances of 100 and 0, the outcome is fixed: food and enemy spawn and the chest does
		// not.
		spawner.foodChance = spawner.enemyChance = 100;
		spawner.containerChance = 0;
		GameObject food = Marker(block, "Food", 3), enemy = Marker(block, "Enemy", 9), loot = Marker(block, "LootContainer", 20);
		Host.Run(0.2f);
		// A spawn takes the marker's world position: block x 100 plus marker x 3 gives 103.
		Assert.Equal(new Vector3(103, 1, 0), Clone("apple").transform.position);
		Assert.Equal(new Vector3(109, 1, 0), Clone("fox").transform.position);
		Assert.Null(Clone("chest"));
		// Every marker ends inactive, even the loot marker where nothing spawned.
		Assert.False(food.activeSelf || enemy.activeSelf || loot.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void TheElderForTheSavedQuestStageAppearsAtItsSpawnPoint()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		PlayerPrefs.SetInt("questNum1", 6);
		PlayerPrefs.SetInt("questStage1", 3);
		elderManager elders = Scene.Make("elderSpawner", typeof(elderManager)).GetComponent<elderManager>();
		// Four elder prefabs. With questNum1 6 and questStage1 3, elder-b is expected and elder-a
		// is not.
		elders.elders = new[] { "elder-a", "elder-b", "elder-c", "elder-d" }.Select(n => Host.Prefab(new GameObject(n))).ToArray();
		elders.spawnPoint = Marker(elders.gameObject, "spawn", 4);
		Host.Frame();
		Assert.Equal(new Vector3(4, 1, 0), Clone("elder-b").transform.position);
		Assert.Null(Clone("elder-a"));
		Scene.NoErrors();
	}

	[Fact]
	public void StartAreaObjectsHideOnceThePlayerIsPastAndShowWhenBack()
	{
		Host.Reset();
		GameObject player = Player(0);
		firstTerrain start = Scene.Make("firstTerrain", typeof(firstTerrain)).GetComponent<firstTerrain>();
		// The start area sits at x 50, and the player begins left of it at x 0.
		start.transform.position = new Vector3(50, 0, 0);
		start.first = new GameObject("first");
		start.second = new GameObject("second");
		Host.Run(0.5f);
		Assert.True(start.first.activeSelf);
		player.transform.position = new Vector3(60, 1, 0);
		// Hiding and showing are only expected after about five seconds, so each step runs 5.1 s.
		Host.Run(5.1f);
		Assert.False(start.first.activeSelf || start.second.activeSelf);
		player.transform.position = new Vector3(40, 1, 0);
		Host.Run(5.1f);
		Assert.True(start.first.activeSelf && start.second.activeSelf);
	}

	[Fact]
	public void ObjectsAboveThePlayersAgeGo()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		// deerType1 of 1 is the level that growthLimit is compared against.
		PlayerPrefs.SetInt("deerType1", 1);
		GameObject grown = Scene.Make("wolf", typeof(enemyLimiter)), young = Scene.Make("rabbit", typeof(enemyLimiter));
		grown.GetComponent<enemyLimiter>().growthLimit = 2;
		young.GetComponent<enemyLimiter>().growthLimit = 1;
		Host.Frame();
		// The wolf's limit of 2 is above it, so Unity's == null shows the wolf destroyed after one
		// frame; the rabbit at 1 stays.
		Assert.True(grown == null);
		Assert.True(young != null);
	}

	[Fact]
	public void ObjectsLeftHangingWithNoGroundGoAfterThreeSeconds()
	{
		Host.Reset();
		// The block's ground spans x 0 to 37. The bush at x 10 has ground under it; the cart at x
		// 50 does not.
		Object.Instantiate(Block("orchard-common-large02"), Vector3.zero, Quaternion.identity);
		GameObject standing = Scene.Make("bush", typeof(checkForDestroy));
		standing.transform.position = new Vector3(10, 2, 0);
		GameObject holder = Scene.Make("cart");
		GameObject hanging = Scene.Child(holder, "wheel", typeof(checkForDestroy));
		// destroyParent makes the wheel take its holder, the cart, with it.
		hanging.GetComponent<checkForDestroy>().destroyParent = true;
		holder.transform.position = new Vector3(50, 2, 0);
		// The cart is still there at 2.9 s and gone by 3.1 s, along with its wheel.
		Host.Run(2.9f);
		Assert.True(holder != null);
		Host.Run(0.2f);
		Assert.True(holder == null && hanging == null);
		Assert.True(standing != null);
	}

	[Fact]
	public void TravellingFarSetsLongJohnSilver()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		// A block at x 50000 puts ground under both player spots. longJohnSilver is expected at x
		// 50021 but not at 50010.
		Object.Instantiate(Block("orchard-common-large02"), new Vector3(50000, 0, 0), Quaternion.identity);
		GameObject player = Player(50010);
		Host.Run(0.2f);
		Assert.Equal(0, PlayerPrefs.GetInt("longJohnSilver"));
		player.transform.position = new Vector3(50021, 1, 0.5f);
		Host.Run(0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("longJohnSilver"));
		Scene.NoErrors();
	}

	// ---- the rules that spawning new blocks rests on ----

	// Asks for count new blocks after the saved 14, as xmlManager.checkBlock does, and gives the
	// names of the new blocks.
	static List<string> Spawn(int count)
	{
		GameObject main = GameObject.Find("Generators/MainTerrain");
		for (int id = 14; id < 14 + count; id++)
		{
			// Each id after 13 is broadcast to MainTerrain, one frame apart.
			main.BroadcastMessage("spawnNewBlock", id, SendMessageOptions.DontRequireReceiver);
			Host.Frame();
		}
		// Only blocks still under Terrain with id 14 or more are named, with the (Clone) suffix
		// removed.
		return Blocks().Where(b => b.Key >= 14).Select(b => b.Value.name.Replace("(Clone)", "")).ToList();
	}

	static GameObject[] Pool(params string[] names)
	{
		// Every pooled block has the same length, ground and points as the others.
		return names.Select(n => Block(n)).ToArray();
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 1)]
	public void DashBlocksNeedTheDashPowerAndTheTrainAndIcebergFollowTheMatches(int dash, int matches)
	{
		Host.Reset();
		UnityEngine.Random.InitState(5);
		// A large biomeCount1, with one mixed pool as the orchard array, lets 60 spawns show which
		// special blocks are allowed.
		PlayerPrefs.SetInt("biomeCount1", 200);
		PlayerPrefs.SetString("currentBiome1", "orchard");
		PlayerPrefs.SetInt("dashPower1", dash);
		PlayerPrefs.SetInt("matchesPickup1", matches);
		Loaded(Pool("orchard-entrance01", "orchard-common-large02", "orchard-common-dash01",
			"desert-uncommon-large06train", "snow-uncommon-iceberg-large05", "orchard-exit01"));
		List<string> names = Spawn(60);
		// The dash block comes only with dashPower1. The train comes only without matchesPickup1,
		// and the iceberg only with it.
		Assert.Equal(dash == 1, names.Contains("orchard-common-dash01"));
		Assert.Equal(matches == 0, names.Contains("desert-uncommon-large06train"));
		Assert.Equal(matches == 1, names.Contains("snow-uncommon-iceberg-large05"));
		Scene.NoErrors();
	}

	[Fact]
	public void LightKarmaBringsTheLightStatueOfItsRankOncePerBiome()
	{
		Host.Reset();
		UnityEngine.Random.InitState(7);
		PlayerPrefs.SetInt("biomeCount1", 1);
		PlayerPrefs.SetString("currentBiome1", "orchard");
		// lightKarma1 of 5 at lightPowerRank1 1 is expected to bring exactly one vine statue in
		// the cliff biome, with no fire or light statue.
		PlayerPrefs.SetFloat("lightKarma1", 5);
		PlayerPrefs.SetInt("lightPowerRank1", 1);
		Loaded(Orchard(), Pool("cliff-entrance01", "cliff-common-large01", "jungle-statue-vine", "cave-statue-fire", "cliff-statue-light", "cliff-exit01"));
		Host.Run(1f);
		List<string> names = Spawn(17);
		Assert.Equal(1, names.Count(n => n == "jungle-statue-vine"));
		Assert.DoesNotContain("cave-statue-fire", names);
		Assert.DoesNotContain("cliff-statue-light", names);
		Scene.NoErrors();
	}

	[Fact]
	public void MostlyDarkKarmaBringsTheDarkStatue()
	{
		Host.Reset();
		UnityEngine.Random.InitState(7);
		PlayerPrefs.SetInt("biomeCount1", 1);
		PlayerPrefs.SetString("currentBiome1", "orchard");
		// darkKarma1 of 5 against lightKarma1 of 0.05: the fire statue comes once and the vine
		// statue never.
		PlayerPrefs.SetFloat("darkKarma1", 5);
		PlayerPrefs.SetFloat("lightKarma1", 0.05f);
		Loaded(Orchard(), Pool("cliff-entrance01", "cliff-common-large01", "jungle-statue-vine", "cave-statue-fire", "cliff-exit01"));
		Host.Run(1f);
		List<string> names = Spawn(17);
		Assert.Equal(1, names.Count(n => n == "cave-statue-fire"));
		Assert.DoesNotContain("jungle-statue-vine", names);
		Scene.NoErrors();
	}

	[Fact]
	public void AQuestLongOverdueForcesItsBiomeAndItsBlockComes()
	{
		Host.Reset();
		UnityEngine.Random.InitState(9);
		PlayerPrefs.SetInt("biomeCount1", 1);
		PlayerPrefs.SetString("currentBiome1", "orchard");
		// questCount1 of -40 with quest 1 at stage 2 is expected to force cliff after one spawn,
		// and the hermit block within the next 17.
		PlayerPrefs.SetInt("questCount1", -40);
		PlayerPrefs.SetInt("questNum1", 1);
		PlayerPrefs.SetInt("questStage1", 2);
		Loaded(Orchard(), Pool("cliff-entrance01", "cliff-common-large01", "cliff-hermit01", "cliff-exit01"));
		Spawn(1);
		Host.Frame();
		Assert.Equal("cliff", PlayerPrefs.GetString("currentBiome1"));
		Assert.Contains("cliff-hermit01", Spawn(17));
		Scene.NoErrors();
	}
}
