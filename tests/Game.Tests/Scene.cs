using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Lays out the few objects a job's scripts look up, as a scene would hold them, and gives the
/// input a player would.
public static class Scene
{
	public static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Make(name, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	/// n textures for a script's sprite set; named name0, name1, ... when a name is given.
	public static Texture[] Textures(int n, string name = null)
	{
		Texture[] t = new Texture[n];
		for (int i = 0; i < n; i++)
		{
			t[i] = new Texture();
			if (name != null) t[i].name = name + i;
		}
		return t;
	}

	/// "Player", tagged "Player", at a place, with the components the job's scripts use on it.
	public static GameObject Player(Vector3 at, params Type[] components)
	{
		GameObject p = Make("Player", components);
		p.tag = "Player";
		p.transform.position = at;
		return p;
	}

	/// "001 - Camera/Gameplay Camera", the camera the game's scripts find by that path.
	public static GameObject GameplayCamera(params Type[] components)
	{
		return Child(Make("001 - Camera"), "Gameplay Camera", components);
	}

	/// A prefab: an object out of the scene, for a script to instantiate.
	public static GameObject Prefab(string name, params Type[] components)
	{
		return Host.Prefab(Make(name, components));
	}

	/// A box collider (a floor, a wall, a trigger, a body) at a place, with the given tag.
	public static GameObject Box(string name, Vector3 at, Vector3 size, bool trigger = false, string tag = "Untagged", params Type[] components)
	{
		GameObject go = Make(name, components);
		Collider c = go.AddComponent<Collider>();
		c.size = size;
		c.isTrigger = trigger;
		go.tag = tag;
		go.transform.position = at;
		return go;
	}

	/// Notes the levels the game's scripts load, in order.
	public static List<string> Loads()
	{
		List<string> loads = new List<string>();
		Host.LevelLoader = loads.Add;
		return loads;
	}

	/// How many active untagged objects of that name the scene holds (clones and drops).
	public static int CountNamed(string name)
	{
		return Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == name).Length;
	}

	/// Whether a particle object's system is playing.
	public static bool Playing(GameObject particle) { return particle.GetComponent<ParticleSystem>().isPlaying; }

	/// Presses a button for a frame and lets it go for a frame.
	public static void Press(string button)
	{
		Input.SetButton(button, true);
		Host.Frame();
		Input.SetButton(button, false);
		Host.Frame();
	}

	/// Moves the mouse to a viewport point for a frame, then clicks there, a frame down and a frame up.
	public static void Click(float x, float y)
	{
		Input.SetMouse(new Vector3(x * Screen.width, y * Screen.height, 0f));
		Host.Frame();
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
	}

	/// Points Application.persistentDataPath at a fresh, empty folder for the save files.
	public static string SaveFolder()
	{
		string path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = path;
		return path;
	}

	/// Fails the test with what the engine would have logged.
	public static void NoErrors()
	{
		Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
	}
}

/// Stands in for the scene objects that only listen (the player, "GUI", "Music", the camera, a
/// spell's target, a mount): it notes the messages the game's scripts send them.
public class Heard : MonoBehaviour
{
	public List<string> got = new List<string>();
	public int Count(string message) { return got.FindAll(m => m == message).Count; }
	void startedTalking() { got.Add("startedTalking"); }
	void stoppedTalking() { got.Add("stoppedTalking"); }
	void dropItemBar() { got.Add("dropItemBar"); }
	void recoverItemBar() { got.Add("recoverItemBar"); }
	void savedGameFade() { got.Add("savedGameFade"); }
	void saveTerrainData(bool full) { got.Add("saveTerrainData " + full); }
	void checkInventoryState() { got.Add("checkInventoryState"); }
	void addPower() { got.Add("addPower"); }
	void updateSkills() { got.Add("updateSkills"); }
	void turnToToad() { got.Add("turnToToad"); }
	void knockbackUp() { got.Add("knockbackUp"); }
	void wentOutdoors() { got.Add("wentOutdoors"); }
	void addLightKarma(float amount) { got.Add("addLightKarma " + amount); }
	void ping() { got.Add("ping"); }
	void OnDamage(int amount) { got.Add("OnDamage " + amount); }
	void enemyHit(int amount) { got.Add("enemyHit " + amount); }
	void addDarkKarma(float amount) { got.Add("addDarkKarma " + amount); }
	void caughtInWeb() { got.Add("caughtInWeb"); }
	void breakFromWeb() { got.Add("breakFromWeb"); }
	void updateHunger(float amount) { got.Add("updateHunger " + amount); }
	void stoleFood() { got.Add("stoleFood"); }
	[RPC] void startBossSong() { got.Add("startBossSong"); }
	[RPC] void stopBossSong() { got.Add("stopBossSong"); }
	void knockbackLeft() { got.Add("knockbackLeft"); }
	void knockbackRight() { got.Add("knockbackRight"); }
	void startShaking(float t) { got.Add("startShaking"); }
	void addHealth(int amount) { got.Add("addHealth " + amount); }
	void inInventory() { got.Add("inInventory"); }
	void leftInventory() { got.Add("leftInventory"); }
	void checkAssignType(Vector2 info) { got.Add("checkAssignType " + info.x + "," + info.y); }
	void turnOnJournal() { got.Add("turnOnJournal"); }
	void turnOffJournal() { got.Add("turnOffJournal"); }
	void gotHit(int amount) { got.Add("gotHit " + amount); }
	void gotFrozen(float amount) { got.Add("gotFrozen " + amount); }
	void hitWithFire() { got.Add("hitWithFire"); }
	void gotHealed() { got.Add("gotHealed"); }
	void gotTamed() { got.Add("gotTamed"); }
	void updateEnergy(float amount) { got.Add("updateEnergy " + amount); }
	void updateHealth(int amount) { got.Add("updateHealth " + amount); }
	void scaredAway() { got.Add("scaredAway"); }
	void removeMoonflower() { got.Add("removeMoonflower"); }
	void birdTame() { got.Add("birdTame"); }
	void turtleBite() { got.Add("turtleBite"); }
	void gotRide(GameObject rider) { got.Add("gotRide " + rider.name); }
	void lostRide() { got.Add("lostRide"); }
}
