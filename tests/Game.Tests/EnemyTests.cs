using System;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// Records the messages that other parts of the game (the player, the GUI) receive from enemies.
public class Heard : MonoBehaviour
{
	public List<string> got = new List<string>();
	void OnDamage(int amount) { got.Add("OnDamage " + amount); }
	void enemyHit(int amount) { got.Add("enemyHit " + amount); }
	void addLightKarma(float amount) { got.Add("addLightKarma " + amount); }
	void addDarkKarma(float amount) { got.Add("addDarkKarma " + amount); }
	void caughtInWeb() { got.Add("caughtInWeb"); }
	void updateHunger(float amount) { got.Add("updateHunger " + amount); }
	void stoleFood() { got.Add("stoleFood"); }
	void startBossSong() { got.Add("startBossSong"); }
	void stopBossSong() { got.Add("stopBossSong"); }
	void knockbackLeft() { got.Add("knockbackLeft"); }
	void knockbackRight() { got.Add("knockbackRight"); }
	void startShaking(float t) { got.Add("startShaking"); }
	void addHealth(int amount) { got.Add("addHealth " + amount); }
}

/// Lays out the mainLevel objects that enemies, bosses and hazards look up.
public static class Level
{
	public static GameObject Box(string name, Vector3 at, Vector3 size, bool trigger = false, string tag = "Untagged", params Type[] components)
	{
		GameObject go = Scene.Make(name, components);
		Collider c = go.AddComponent<Collider>();
		c.size = size;
		c.isTrigger = trigger;
		go.tag = tag;
		go.transform.position = at;
		return go;
	}

	public static GameObject Ground() { return Box("ground", new Vector3(0f, -1f, 0f), new Vector3(400f, 1f, 4f), false, "terrain"); }

	public static GameObject Player(Vector3 at, params Type[] components)
	{
		GameObject p = Box("Player", at, new Vector3(1f, 1f, 1f), false, "Player", components);
		p.AddComponent<Heard>();
		return p;
	}

	public static GameObject Prefab(string name, params Type[] components) { return Host.Prefab(Scene.Make(name, components)); }

	public static GameObject Trigger(GameObject parent, string name, float size, params Type[] components)
	{
		GameObject go = Scene.Child(parent, name, components);
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3(size, size, 2f);
		c.isTrigger = true;
		return go;
	}

	public static List<string> Got(GameObject go) { return go.GetComponent<Heard>().got; }

	/// Fails with what the engine logged, except the achievements sent before their receiver exists.
	public static void NoErrorsBut(string message)
	{
		Assert.True(Host.Errors.TrueForAll(e => e.Contains(message)), string.Join("\n", Host.Errors));
	}
}

public class EnemyTests
{
	// A ground animal as its prefab holds it: controller, health, behaviour, an aggro trigger and a bite.
	static GameObject Animal(string name, Vector3 at)
	{
		GameObject a = Scene.Make(name, typeof(CharacterController), typeof(Renderer), typeof(AudioSource), typeof(enemyHealth), typeof(groundEnemyBehavior));
		a.tag = "Enemy";
		a.transform.position = at;
		a.GetComponent<enemyHealth>().deathAnimation = Level.Prefab("death");
		a.GetComponent<enemyHealth>().bloodAnimation = Level.Prefab("blood");
		Level.Trigger(a, "aggroCollider", 20f, typeof(aggroTarget)).GetComponent<aggroTarget>().player = true;
		Level.Trigger(a, "bite", 2f, typeof(attackScript));
		return a;
	}

	[Fact]
	public void AnAnimalNoticesThePlayerAfterItsFirstSecondsAndChases()
	{
		Host.Reset();
		Random.InitState(3);
		Level.Ground();
		GameObject fox = Animal("Fox(Clone)", new Vector3(0f, 0.5f, 0f));
		GameObject player = Level.Player(new Vector3(40f, 0.5f, 0f));
		Host.Run(4.2f);
		float x = fox.transform.position.x;
		player.transform.position = new Vector3(x + 9f, 0.5f, 0f);
		Host.Run(1.2f);
		Assert.True(fox.transform.position.x > x + 5f, "fox at " + fox.transform.position.x + " from " + x);
		Scene.NoErrors();
	}

	[Fact]
	public void ABiteHurtsItsTargetOncePerHalfSecond()
	{
		Host.Reset();
		Level.Ground();
		GameObject wolf = Animal("Wolf(Clone)", new Vector3(0f, 0.5f, 0f));
		GameObject player = Level.Player(new Vector3(0.5f, 0.5f, 0f));
		Host.Frame();
		wolf.SendMessage("newTarget", player);
		Host.Run(0.4f);
		Assert.Equal(new[] { "OnDamage 1", "enemyHit 1" }, Level.Got(player).ToArray());
		Host.Run(0.2f);
		Assert.Equal(2, Level.Got(player).FindAll(s => s == "OnDamage 1").Count);
		Scene.NoErrors();
	}
}
