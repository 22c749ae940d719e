using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BossTests
{
	// The boss bar prefab: the bar script and the fill it scales.
	static GameObject Bar()
	{
		GameObject bar = Scene.Make("bossBar", typeof(bossHealthBar));
		bar.GetComponent<bossHealthBar>().healthBar = Scene.Child(bar, "fill");
		return Host.Prefab(bar);
	}

	static float Fill() { return GameObject.Find("bossBar(Clone)/fill").transform.localScale.x; }

	// The turtle as its boss block holds it: aggro trigger, hit box and bite.
	static GameObject Turtle(out GameObject player)
	{
		Scene.Make("Music", typeof(Heard));
		Level.Ground();
		GameObject t = Scene.Make("turtleBoss", typeof(CharacterController), typeof(Renderer), typeof(NetworkView), typeof(turtleBossBehavior));
		t.transform.position = new Vector3(0f, 0.5f, 0f);
		turtleBossBehavior b = t.GetComponent<turtleBossBehavior>();
		b.healthBar = Bar();
		b.deathAnimation = Level.Prefab("turtleDeath");
		b.reward = Level.Prefab("relic");
		b.blood = Level.Prefab("blood");
		b.bite = Level.Trigger(t, "bite", 3f);
		Level.Trigger(t, "aggro", 30f, typeof(bossAggro));
		Level.Trigger(t, "hitbox", 2f, typeof(NetworkView), typeof(bossHitBox));
		player = Level.Player(new Vector3(40f, 0.5f, 0f));
		Host.Frame();
		return t;
	}

	[Fact]
	public void EnteringTheTurtlesLairStartsTheFightWithItsBarAndSong()
	{
		Host.Reset();
		GameObject player;
		Turtle(out player);
		player.transform.position = new Vector3(10f, 0.5f, 0f);
		Host.Run(0.5f);
		GameObject bar = GameObject.Find("bossBar(Clone)");
		Assert.Equal(new Vector3(0.5f, 0.95f, 0f), bar.transform.position);
		Assert.Equal(0.9375f, Fill(), 3);
		Assert.Equal(new[] { "startBossSong" }, Level.Got(GameObject.Find("Music")).ToArray());
		Scene.NoErrors();
	}

	[Fact]
	public void TheTurtleTakesHitsOnlyOutOfItsShellAndIsDefeatedAtZero()
	{
		Host.Reset();
		GameObject player;
		GameObject turtle = Turtle(out player);
		turtle.SendMessage("newTarget", player);
		GameObject hitbox = GameObject.Find("turtleBoss/hitbox");
		hitbox.SendMessage("gotHit", 10);
		hitbox.SendMessage("gotHit", 10);
		Host.Run(0.5f);
		Assert.Equal(0.9375f * 30f / 40f, Fill(), 3);
		Host.Run(1.5f);
		for (int i = 0; i < 3; i++)
		{
			hitbox.SendMessage("gotHit", 10);
			Host.Run(2f);
		}
		Assert.True(turtle == null);
		Assert.Equal(1, PlayerPrefs.GetInt("turtleDefeated"));
		Assert.NotNull(GameObject.Find("relic(Clone)"));
		Assert.Null(GameObject.Find("bossBar(Clone)"));
		Assert.Equal(new[] { "startBossSong", "stopBossSong" }, Level.Got(GameObject.Find("Music")).ToArray());
		Scene.NoErrors();
	}

	[Fact]
	public void OnlineAHitOnTheTurtlesHitBoxReachesItThroughTheServer()
	{
		Host.Reset();
		GameObject player;
		GameObject turtle = Turtle(out player);
		Network.InitializeServer(4, 25000, false);
		turtle.SendMessage("newTarget", player);
		GameObject.Find("turtleBoss/hitbox").GetComponent<NetworkView>().RPC("networkHit", RPCMode.All, 20);
		Host.Run(0.5f);
		Assert.Equal(0.9375f / 2f, Fill(), 3);
		Scene.NoErrors();
	}

	[Fact]
	public void TheTurtleHealsAndLetsGoWhenThePlayerRunsFarOff()
	{
		Host.Reset();
		GameObject player;
		GameObject turtle = Turtle(out player);
		turtle.SendMessage("newTarget", player);
		GameObject.Find("turtleBoss/hitbox").SendMessage("gotHit", 10);
		Host.Run(3.5f);
		player.transform.position = new Vector3(turtle.transform.position.x + 70f, 0.5f, 0f);
		Host.Frame();
		Host.Frame();
		Assert.Null(GameObject.Find("bossBar(Clone)"));
		Assert.Equal(40, turtle.GetComponent<turtleBossBehavior>().health);
		Assert.Equal("stopBossSong", Level.Got(GameObject.Find("Music"))[1]);
		Scene.NoErrors();
	}
}
