/*
 * Drives each boss fight through its scripts in a built scene: the turtle, the toad and its
 * babies, the cobra, the wolverine and the eagle. Helpers build a boss with the health bar prefab
 * whose fill scale the tests read back, inside an arena whose Music and camera objects record the
 * messages they get. Each test starts with Host.Reset, seeds Random where the fight draws on it,
 * and ends with Scene.NoErrors. Full health reads as a fill x scale of 0.9375, and the tests
 * expect each fraction of health to show as that fraction of 0.9375.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class BossTests
{
	// The boss bar prefab: the bar script and the fill it scales.
	static GameObject Bar()
	{
		// The fill child is wired into bossHealthBar.healthBar, and Host.Prefab makes the bar
		// something a boss spawns as a clone, which the tests find under the name bossBar(Clone).
		GameObject bar = Scene.Make("bossBar", typeof(NetworkView), typeof(bossHealthBar));
		bar.GetComponent<bossHealthBar>().healthBar = Scene.Child(bar, "fill");
		return Host.Prefab(bar);
	}

	/// <summary>
	/// Reads the x scale of the spawned bar's fill. It throws a NullReferenceException when no bar
	/// is in the scene, so call it only while a fight is on.
	/// </summary>
	static float Fill() { return GameObject.Find("bossBar(Clone)/fill").transform.localScale.x; }

	static GameObject Arena()
	{
		// Music and the gameplay camera carry Heard, so startBossSong, stopBossSong and
		// startShaking can be read back through Level.Got.
		Scene.Make("Music", typeof(NetworkView), typeof(Heard));
		Scene.GameplayCamera(typeof(Heard));
		return Level.Ground();
	}

	// The turtle as its boss block holds it: aggro trigger, hit box and bite.
	static GameObject Turtle(out GameObject player)
	{
		Level.Ground();
		GameObject t = Scene.Make("turtleBoss", typeof(CharacterController), typeof(Renderer), typeof(NetworkView), typeof(turtleBossBehavior));
		t.transform.position = new Vector3(0f, 0.5f, 0f);
		turtleBossBehavior b = t.GetComponent<turtleBossBehavior>();
		b.healthBar = Bar();
		b.deathAnimation = Scene.Prefab("turtleDeath");
		b.reward = Scene.Prefab("relic");
		b.blood = Scene.Prefab("blood");
		// Only the bite trigger is kept on the behaviour; aggro and hitbox are children of the
		// turtle, which the tests reach by path, such as turtleBoss/hitbox.
		b.bite = Level.Trigger(t, "bite", 3f);
		Level.Trigger(t, "aggro", 30f, typeof(bossAggro));
		Level.Trigger(t, "hitbox", 2f, typeof(NetworkView), typeof(bossHitBox));
		// The player starts at x = 40, beyond the 30-unit aggro trigger, so the fight starts only
		// when a test moves the player in or sends newTarget itself.
		player = Level.Player(new Vector3(40f, 0.5f, 0f));
		Host.Frame();
		return t;
	}

	[Fact]
	public void EnteringTheTurtlesLairStartsTheFightWithItsBarAndSong()
	{
		Host.Reset();
		GameObject player;
		Arena();
		Turtle(out player);
		// Moving the player to x = 10 puts them inside the aggro trigger. Half a second later the
		// bar must sit full at (0.5, 0.95), and Music must have got startBossSong and nothing
		// else.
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
		Arena();
		GameObject turtle = Turtle(out player);
		// newTarget starts the fight directly, without the player walking into the aggro trigger.
		turtle.SendMessage("newTarget", player);
		GameObject hitbox = GameObject.Find("turtleBoss/hitbox");
		// Two hits of 10 land back to back, yet the expected fill is 0.9375 × 30/40, the fill for
		// 30 of the turtle's 40 health, so only the first hit may count.
		hitbox.SendMessage("gotHit", 10);
		hitbox.SendMessage("gotHit", 10);
		Host.Run(0.5f);
		Assert.Equal(0.9375f * 30f / 40f, Fill(), 3);
		// The extra 1.5 s, then 2 s after each of three more hits of 10, spaces the hits so that
		// each one lands. The 30 health left minus 3 × 10 reaches zero on the last hit.
		Host.Run(1.5f);
		for (int i = 0; i < 3; i++)
		{
			hitbox.SendMessage("gotHit", 10);
			Host.Run(2f);
		}
		// Unity's overloaded == makes a destroyed object compare equal to null, which is how
		// defeat is checked. Defeat must also set turtleDefeated, drop the relic, remove the bar
		// and send stopBossSong.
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
		Arena();
		GameObject turtle = Turtle(out player);
		// With a server started, the hit goes out as the networkHit RPC to all, and it must reach
		// the turtle just as a local gotHit would.
		Network.InitializeServer(4, 25000, false);
		turtle.SendMessage("newTarget", player);
		GameObject.Find("turtleBoss/hitbox").GetComponent<NetworkView>().RPC("networkHit", RPCMode.All, 20);
		Host.Run(0.5f);
		// 20 damage out of 40 health leaves half of the full fill, 0.9375 / 2.
		Assert.Equal(0.9375f / 2f, Fill(), 3);
		Scene.NoErrors();
	}

	[Fact]
	public void TheTurtleHealsAndLetsGoWhenThePlayerRunsFarOff()
	{
		Host.Reset();
		GameObject player;
		Arena();
		GameObject turtle = Turtle(out player);
		turtle.SendMessage("newTarget", player);
		GameObject.Find("turtleBoss/hitbox").SendMessage("gotHit", 10);
		Host.Run(3.5f);
		// After one hit of 10 and 3.5 s, the player is put 70 units past the turtle.
		player.transform.position = new Vector3(turtle.transform.position.x + 70f, 0.5f, 0f);
		// Two frames are enough for the turtle to let go: the bar is gone, health is back to the
		// full 40, and the second Music message is stopBossSong.
		Host.Frame();
		Host.Frame();
		Assert.Null(GameObject.Find("bossBar(Clone)"));
		Assert.Equal(40, turtle.GetComponent<turtleBossBehavior>().health);
		Assert.Equal("stopBossSong", Level.Got(GameObject.Find("Music"))[1]);
		Scene.NoErrors();
	}

	/// <summary>
	/// Internal so that other test classes can build a baby toad. The prefab is tagged Enemy, and
	/// Unity copies that tag to every clone, so spawned babies count in
	/// FindGameObjectsWithTag("Enemy").
	/// </summary>
	internal static GameObject BabyToad()
	{
		GameObject baby = Scene.Prefab("babyToad", typeof(CharacterController), typeof(Renderer), typeof(AudioSource), typeof(NetworkView), typeof(babyToad));
		baby.tag = "Enemy";
		baby.GetComponent<babyToad>().textures = Scene.Textures(4);
		baby.GetComponent<babyToad>().deathAnimation = Scene.Prefab("babyDeath");
		return baby;
	}

	static GameObject Toad(GameObject player)
	{
		// The toad gets no aggro trigger; the helper sends newTarget itself after one frame, so
		// the fight is already on when it returns. Its reward is an array, and its tongue is a
		// chain of three nested children.
		GameObject t = Scene.Make("toadBoss", typeof(Renderer), typeof(AudioSource), typeof(NetworkView), typeof(toadBehavior));
		t.transform.position = new Vector3(0f, 1f, 0f);
		toadBehavior b = t.GetComponent<toadBehavior>();
		b.healthBar = Bar();
		b.deathAnimation = Scene.Prefab("toadDeath");
		b.reward = new GameObject[] { Scene.Prefab("relic") };
		b.tonguePoint = Scene.Child(t, "tonguePoint");
		b.tongue = Scene.Child(b.tonguePoint, "tongue");
		b.tongueTip = Scene.Child(b.tongue, "tip");
		b.toadParticle = Scene.Child(t, "spray", typeof(ParticleSystem));
		b.babyToad = BabyToad();
		Level.Trigger(t, "hitbox", 2f, typeof(NetworkView), typeof(bossHitBox));
		Host.Frame();
		t.SendMessage("newTarget", player);
		return t;
	}

	[Fact]
	public void OnlineTheToadSpawnsItsBabiesAndGoesWhenHitWithItsMouthOpen()
	{
		Host.Reset();
		// Seeding Random with 1 makes the toad's random choices repeat from run to run, so the
		// fixed timings below keep lining up.
		Random.InitState(1);
		Arena();
		Network.InitializeServer(4, 25000, false);
		GameObject toad = Toad(Level.Player(new Vector3(8f, 0.5f, 0f)));
		GameObject hitbox = GameObject.Find("toadBoss/hitbox");
		// After this first hit of 10 and 3.1 s, the camera must have been told to shake.
		hitbox.SendMessage("gotHit", 10);
		Host.Run(3.1f);
		Assert.Contains("startShaking", Level.Got(GameObject.Find("001 - Camera/Gameplay Camera")));
		Host.Run(0.3f);
		// A second hit of 10 comes 0.3 s later; 3.2 s after that, six objects tagged Enemy must
		// exist.
		hitbox.SendMessage("gotHit", 10);
		Host.Run(3.2f);
		Assert.Equal(6, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Host.Run(3.3f);
		// A final hit of 20 must destroy the toad within one frame. The bar goes only after
		// another 1.1 s, by which time Music has both songs in order.
		hitbox.SendMessage("gotHit", 20);
		Host.Frame();
		Assert.True(toad == null);
		Assert.Equal(1, PlayerPrefs.GetInt("toadDefeated"));
		Host.Run(1.1f);
		Assert.Null(GameObject.Find("bossBar(Clone)"));
		Assert.Equal(new[] { "startBossSong", "stopBossSong" }, Level.Got(GameObject.Find("Music")).ToArray());
		Scene.NoErrors();
	}

	[Fact]
	public void OnlineABabyToadHurtsThePlayerByOneAndDies()
	{
		Host.Reset();
		// health0 sets the player's starting health to 10, so one bite shows as 9.
		PlayerPrefs.SetInt("health0", 10);
		Arena();
		Scene.Child(Scene.Make("GUI"), "Bars");
		Network.InitializeServer(4, 25000, false);
		GameObject player = Level.Player(new Vector3(0f, 0.5f, 0f), typeof(NetworkView), typeof(playerHealth));
		player.GetComponent<Collider>().isTrigger = true;
		// After 5.2 s the baby is spawned through Network.Instantiate right at the player's
		// position. Within 0.1 s the player must be down to 9 and the baby gone.
		Host.Run(5.2f);
		Network.Instantiate(BabyToad(), new Vector3(0f, 0.5f, 0f), Quaternion.identity, 0);
		Host.Run(0.1f);
		Assert.Equal(9, player.GetComponent<playerHealth>().health);
		Assert.Null(GameObject.Find("babyToad(Clone)"));
		Scene.NoErrors();
	}

	/// <summary>
	/// Builds a bare boss body at (0, 0.5, 0) with the given scripts added in order, plus an
	/// achievementManager in the scene. Each test then fills in the scripts' fields.
	/// </summary>
	static GameObject Boss(string name, params Type[] scripts)
	{
		GameObject b = Scene.Make(name, typeof(CharacterController), typeof(Renderer), typeof(AudioSource), typeof(NetworkView));
		foreach (Type t in scripts) b.AddComponent(t);
		b.transform.position = new Vector3(0f, 0.5f, 0f);
		Scene.Make("achievementManager", typeof(achievementManager));
		return b;
	}

	[Fact]
	public void AStalactiteOnTheCobrasHeadDazesItForTheHitsThatDefeatIt()
	{
		Host.Reset();
		Arena();
		GameObject cobra = Boss("cobraBoss", typeof(cobraBehavior), typeof(cobraAnimator));
		cobraBehavior b = cobra.GetComponent<cobraBehavior>();
		// With 20 health, exactly two hits of 10 are needed while the cobra is dazed.
		b.health = 20;
		b.healthBar = Bar();
		b.blood = Scene.Prefab("blood");
		b.deathAnimation = Scene.Prefab("cobraDeath");
		b.reward = new GameObject[] { Scene.Prefab("relic") };
		b.hurtSound = new AudioClip();
		b.bite = Level.Trigger(cobra, "bite", 3f);
		b.headTrigger = Level.Trigger(cobra, "headTrigger", 6f);
		b.headCollider = Level.Trigger(cobra, "head", 1f);
		b.starParticle = Scene.Child(cobra, "stars");
		cobraAnimator a = cobra.GetComponent<cobraAnimator>();
		// The walk and attack frames share one two-texture array; the dazed set has ten, and the
		// shown-texture check below looks in that set.
		a.walkTextures = a.attackTextures = Scene.Textures(2, "frame");
		a.dazedTextures = Scene.Textures(10, "frame");
		GameObject hitbox = Level.Trigger(cobra, "hitbox", 2f, typeof(NetworkView), typeof(bossHitBox));
		// The stalactite spawner sits 10 units above the cobra, and its rock prefab breaks into
		// rubble.
		GameObject spawner = Scene.Make("stalactites", typeof(stalactiteSpawner));
		spawner.transform.position = new Vector3(0f, 10f, 0f);
		GameObject rock = Scene.Prefab("stalactite", typeof(CharacterController), typeof(stalactite));
		rock.GetComponent<stalactite>().breakParticle = Scene.Prefab("rubble");
		spawner.GetComponent<stalactiteSpawner>().stalactite = rock;
		GameObject player = Level.Player(new Vector3(3f, 0.5f, 0f));
		Host.Frame();
		cobra.SendMessage("newTarget", player);
		// A hit of 10 before any stalactite falls must leave the bar full at 0.9375, so the
		// undazed cobra is expected to take no damage.
		hitbox.SendMessage("gotHit", 10);
		Host.Run(1f);
		Assert.Equal(0.9375f, Fill(), 3);
		// Hitting the spawned stalactite sets it off. 2.8 s later there must be rubble, the cobra
		// must show a dazed frame, and the camera must have shaken.
		GameObject.Find("stalactite(Clone)").SendMessage("gotHit", 1);
		Host.Run(2.8f);
		Assert.NotNull(GameObject.Find("rubble(Clone)"));
		Assert.Contains(EnemyTests.Shown(cobra), a.dazedTextures);
		Assert.Contains("startShaking", Level.Got(GameObject.Find("001 - Camera/Gameplay Camera")));
		// Two hits of 10, 0.3 s apart, take the 20 health to zero, and the cobra must be gone
		// within one frame.
		hitbox.SendMessage("gotHit", 10);
		Host.Run(0.3f);
		hitbox.SendMessage("gotHit", 10);
		Host.Frame();
		Assert.True(cobra == null);
		Assert.Equal(1, PlayerPrefs.GetInt("cobraDefeated"));
		Assert.NotNull(GameObject.Find("relic(Clone)"));
		Assert.Equal(new[] { "startBossSong", "stopBossSong" }, Level.Got(GameObject.Find("Music")).ToArray());
		// 3.1 s after the defeat, a stalactite clone must exist again.
		Host.Run(3.1f);
		Assert.NotNull(GameObject.Find("stalactite(Clone)"));
		Scene.NoErrors();
	}

	[Fact]
	public void TheWolverineLuredIntoThornsIsKnockedBackHurtAndDefeated()
	{
		Host.Reset();
		Random.InitState(1);
		Arena();
		GameObject wolverine = Boss("wolverine-boss(Clone)", typeof(wolverineBehavior), typeof(wolverineAnimator));
		wolverine.tag = "Enemy";
		wolverineBehavior b = wolverine.GetComponent<wolverineBehavior>();
		// With 16 health, a bar at half (0.9375 / 2) means 8 health is gone.
		b.health = 16;
		b.healthBar = Bar();
		b.blood = Scene.Prefab("blood");
		b.deathAnimation = Scene.Prefab("wolverineDeath");
		b.reward = new GameObject[0];
		wolverineAnimator a = wolverine.GetComponent<wolverineAnimator>();
		a.idleTextures = a.runTextures = a.jumpTextures = Scene.Textures(2, "frame");
		// The thorns at x = 6 carry hurtTrigger and stand between the wolverine at 0 and the
		// player at 10.
		Scene.Box("thorns", new Vector3(6f, 0.5f, 0f), new Vector3(1f, 2f, 2f), true, "Untagged", typeof(hurtTrigger));
		GameObject player = Level.Player(new Vector3(10f, 0.5f, 0f));
		Host.Frame();
		wolverine.SendMessage("newTarget", player);
		Host.Run(1.9f);
		// After 1.9 s the wolverine must be back below x = 5, on its own side of the thorns, with
		// half its health gone.
		Assert.True(wolverine.transform.position.x < 5f);
		Assert.Equal(0.9375f / 2f, Fill(), 3);
		// 3 s more and it must be defeated, with its death animation spawned and the songs
		// stopped. Its reward array is empty, so no reward is checked.
		Host.Run(3f);
		Assert.True(wolverine == null);
		Assert.Equal(1, PlayerPrefs.GetInt("wolverineDefeated"));
		Assert.NotNull(GameObject.Find("wolverineDeath(Clone)"));
		Assert.Equal(new[] { "startBossSong", "stopBossSong" }, Level.Got(GameObject.Find("Music")).ToArray());
		Scene.NoErrors();
	}

	[Fact]
	public void TheEagleCarriesThePlayerToItsNestsDivesOnceItsBabiesDieAndItsDefeatCompletesTheBosses()
	{
		Host.Reset();
		Random.InitState(1);
		// Marking the four other bosses defeated beforehand is what the later deerBoss check
		// depends on.
		foreach (string boss in new[] { "turtle", "cobra", "wolverine", "toad" }) PlayerPrefs.SetInt(boss + "Defeated", 1);
		Arena();
		GameObject eagle = Boss("eagleBoss", typeof(eagleBehavior), typeof(eagleAnimator));
		eagle.transform.position = new Vector3(0f, 10f, 0f);
		// The eagle has no hitbox child; a 1.5-radius trigger sphere sits on the eagle itself, and
		// gotHit is later sent straight to it.
		eagle.AddComponent<SphereCollider>().isTrigger = true;
		eagle.GetComponent<SphereCollider>().radius = 1.5f;
		eagleBehavior b = eagle.GetComponent<eagleBehavior>();
		// The two nests are 14 units up, at x = 6 and x = 12.
		b.nestPointOne = Scene.Make("nest1").transform;
		b.nestPointOne.position = new Vector3(6f, 14f, 0f);
		b.nestPointTwo = Scene.Make("nest2").transform;
		b.nestPointTwo.position = new Vector3(12f, 14f, 0f);
		b.healthBar = Bar();
		b.rewardItem = Scene.Prefab("feather");
		b.deathAnim = Scene.Prefab("eagleDeath");
		b.hurtMaterial = new Material();
		eagle.GetComponent<eagleAnimator>().textures = Scene.Textures(3, "frame");
		GameObject player = Level.Player(new Vector3(-4f, 0.5f, 0f));
		// The grab box at x = 3 holds a reference to the eagle, and the player is moved into it
		// right after newTarget.
		Scene.Box("grab", new Vector3(3f, 0.5f, 0f), new Vector3(2f, 2f, 2f), true, "Untagged", typeof(eagleGrabTrigger)).GetComponent<eagleGrabTrigger>().eagle = eagle;
		babyManager babies = Scene.Make("babies", typeof(babyManager)).GetComponent<babyManager>();
		babies.baby1 = Scene.Make("baby1");
		babies.baby2 = Scene.Make("baby2");
		babies.baby3 = Scene.Make("baby3");
		babies.waterBlocker1 = Scene.Make("blocker1");
		babies.waterBlocker2 = Scene.Make("blocker2");
		babies.eagleBoss = eagle;
		Host.Frame();
		eagle.SendMessage("newTarget", player);
		player.transform.position = new Vector3(3f, 0.5f, 0f);
		// After 2 s the player must be parented to the eagle. 3 s later they must be released past
		// x = 10, beyond the first nest.
		Host.Run(2f);
		Assert.Same(eagle.transform, player.transform.parent);
		Host.Run(3f);
		Assert.Null(player.transform.parent);
		Assert.True(player.transform.position.x > 10f);
		player.transform.position = new Vector3(12f, 0.5f, 0f);
		// Object.Destroy takes effect at the end of the frame, so the blocker check waits 0.1 s.
		foreach (GameObject baby in new[] { babies.baby1, babies.baby2, babies.baby3 }) UnityEngine.Object.Destroy(baby);
		Host.Run(0.1f);
		Assert.Null(GameObject.Find("blocker1"));
		// Within 9 s the eagle must have struck the player for OnDamage 3.
		Host.Run(9f);
		Assert.Contains("OnDamage 3", Level.Got(player));
		eagle.SendMessage("gotHit", 10);
		Host.Run(0.3f);
		// Two hits of 10 come 0.3 s apart. 2.5 s later the eagle must be gone, the feather
		// dropped, and both eagleEye and deerBoss set.
		eagle.SendMessage("gotHit", 10);
		Host.Run(2.5f);
		Assert.True(eagle == null);
		Assert.NotNull(GameObject.Find("feather(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("eagleEye"));
		Assert.Equal(1, PlayerPrefs.GetInt("deerBoss"));
		Assert.Equal(new[] { "startBossSong", "stopBossSong" }, Level.Got(GameObject.Find("Music")).ToArray());
		Scene.NoErrors();
	}
}
