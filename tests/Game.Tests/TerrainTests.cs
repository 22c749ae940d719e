using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// The save file and the endless terrain: xmlManager and mainTerrain under Generators/MainTerrain,
/// the blocks they build (blockId, contentSpawner, elderManager, ...) and playerLocation.
public class TerrainTests
{
	const float Len = 37f;

	// A block prefab as the game's are made: blockId on the root, "Start Point" and "End Point"
	// children, and the ground that playerLocation's ray meets.
	static GameObject Block(string name, params GameObject[] children)
	{
		GameObject b = Scene.Make(name, typeof(blockId));
		Scene.Child(b, "Start Point");
		Scene.Child(b, "End Point").transform.localPosition = new Vector3(Len, 0, 0);
		Collider ground = Scene.Child(b, "Ground", typeof(MeshCollider)).GetComponent<Collider>();
		ground.size = new Vector3(Len, 1, 4);
		ground.center = new Vector3(Len / 2, -0.5f, 0);
		foreach (GameObject c in children) c.transform.parent = b.transform;
		return Host.Prefab(b);
	}

	static GameObject[] Orchard()
	{
		return new[] { Block("orchard-entrance01"), Block("orchard-common-large02"), Block("orchard-exit01") };
	}

	// mainLevel as the scene holds it: Generators/MainTerrain with mainTerrain and xmlManager,
	// Terrain, GUI/Inventory and achievementManager.
	static mainTerrain Level(GameObject[] orchard, GameObject[] cliff = null)
	{
		GameObject main = Scene.Child(Scene.Make("Generators"), "MainTerrain", typeof(xmlManager), typeof(mainTerrain));
		mainTerrain mt = main.GetComponent<mainTerrain>();
		GameObject[] none = new GameObject[0];
		mt.xmlScript = main.GetComponent<xmlManager>();
		mt.terrain = Scene.Make("Terrain");
		mt.orchardTerrain = orchard;
		mt.cliffTerrain = cliff ?? none;
		mt.swampTerrain = mt.snowTerrain = mt.caveTerrain = mt.desertTerrain = mt.jungleTerrain = none;
		Scene.Child(Scene.Make("GUI"), "Inventory", typeof(inventoryManager));
		Scene.Make("achievementManager", typeof(achievementManager));
		return mt;
	}

	static GameObject Player(float x)
	{
		GameObject p = Scene.Make("Player", typeof(playerLocation));
		p.tag = "Player";
		p.transform.position = new Vector3(x, 1, 0.5f);
		return p;
	}

	// Slot 1's save file with blocks 0..count-1 laid end to end, as spawnNewBlock records them.
	static string SaveFile(int count, string type = "orchard-common-large02")
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory("terrain").FullName;
		PlayerPrefs.SetInt("saveNum", 1);
		string text = string.Concat(Enumerable.Range(0, count).Select(i =>
			"<" + i + "><type>" + type + "(Clone)</type><x>" + i * Len + "</x><y>0</y><z>0</z></" + i + ">\n"));
		string path = Application.persistentDataPath + "/SaveData1.xml";
		File.WriteAllText(path, text);
		return path;
	}

	static Dictionary<int, GameObject> Blocks()
	{
		Dictionary<int, GameObject> found = new Dictionary<int, GameObject>();
		Transform terrain = GameObject.Find("Terrain").transform;
		for (int i = 0; i < terrain.childCount; i++) found[terrain.GetChild(i).GetComponent<blockId>().aee] = terrain.GetChild(i).gameObject;
		return found;
	}

	[Fact]
	public void EnteringMainLevelRebuildsTheSevenBlocksAroundTheSavedOne()
	{
		Host.Reset();
		SaveFile(14);
		PlayerPrefs.SetInt("playerBlock1", 10);
		GameObject[] orchard = Orchard();
		Host.LevelLoader = name => { if (name == "mainLevel") Level(orchard); };
		Application.LoadLevel("mainLevel");
		Host.Run(0.3f);
		Dictionary<int, GameObject> blocks = Blocks();
		Assert.Equal(new[] { 7, 8, 9, 10, 11, 12, 13 }, blocks.Keys.OrderBy(k => k));
		Assert.Equal(9 * Len, blocks[9].transform.position.x);
		Assert.Equal("orchard-common-large02(Clone)", blocks[9].name);
		Scene.NoErrors();
	}
}
