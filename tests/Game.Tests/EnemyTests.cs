/*
 * Builds small scenes of ground, a player and enemies, steps simulated time through Host, then
 * checks positions, shown textures, the messages a recorder received and PlayerPrefs values. Level
 * supplies the ground, a player that carries a Heard recorder, and trigger children. Animal and
 * Creature build enemy objects with the components and named child triggers that the enemy scripts
 * are given. Each test starts with Host.Reset and ends with Scene.NoErrors. Tests whose timing
 * depends on wandering seed Random with InitState first.
 */
using System;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// Lays out the mainLevel objects that enemies, bosses and hazards look up.
public static class Level
{
	/// <summary>
	/// A 400 by 1 box centred at y -1, so its top surface is at y -0.5 and the animals placed at y
	/// 0.5 start just above it.
	/// </summary>
	public static GameObject Ground() { return Scene.Box("ground", new Vector3(0f, -1f, 0f), new Vector3(400f, 1f, 4f), false, "terrain"); }

	/// <summary>
	/// Got reads back the Heard component added here, so tests can compare what the player was sent
	/// with strings such as "OnDamage 1".
	/// </summary>
	public static GameObject Player(Vector3 at, params Type[] components)
	{
		GameObject p = Scene.Box("Player", at, new Vector3(1f, 1f, 1f), false, "Player", components);
		p.AddComponent<Heard>();
		return p;
	}

	/// <summary>
	/// The trigger is size by size on x and y and 2 deep on z, and it is centred on the parent, so
	/// a size of 20 reaches 10 units to either side.
	/// </summary>
	public static GameObject Trigger(GameObject parent, string name, float size, params Type[] components)
	{
		GameObject go = Scene.Child(parent, name, components);
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3(size, size, 2f);
		c.isTrigger = true;
		return go;
	}

	/// <summary>
	/// Works only for objects that carry Heard: players from Player and boxes made with
	/// typeof(Heard).
	/// </summary>
	public static List<string> Got(GameObject go) { return go.GetComponent<Heard>().got; }
}

public class EnemyTests
{
	// A ground animal as its prefab holds it: controller, health, behaviour, an aggro trigger and a bite.
	internal static GameObject Animal(string name, Vector3 at)
	{
		// Unlike Creature, this adds enemyHealth and groundEnemyBehavior, and below it an aggro
		// trigger, so the animal can notice a player by itself without newTarget.
		GameObject a = Scene.Make(name, typeof(CharacterController), typeof(Renderer), typeof(AudioSource), typeof(enemyHealth), typeof(groundEnemyBehavior));
		a.tag = "Enemy";
		a.transform.position = at;
		// The kill test looks for "death(Clone)" after the cow dies, so the death prefab must be
		// set before any lethal hit.
		a.GetComponent<enemyHealth>().deathAnimation = Scene.Prefab("death");
		a.GetComponent<enemyHealth>().bloodAnimation = Scene.Prefab("blood");
		// A 20-wide aggro trigger, which reaches 10 units from the animal, with its player flag
		// set.
		Level.Trigger(a, "aggroCollider", 20f, typeof(aggroTarget)).GetComponent<aggroTarget>().player = true;
		// A 2-wide bite trigger, which reaches 1 unit, so a target must stand within about one
		// unit to be bitten.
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
		// With the player 40 units away, outside the 10-unit aggro reach, the fox spends 4.2 s on
		// its own seeded wandering first.
		Host.Run(4.2f);
		float x = fox.transform.position.x;
		// 9 units ahead is inside the 10-unit reach of the aggro trigger, wherever the wandering
		// left the fox.
		player.transform.position = new Vector3(x + 9f, 0.5f, 0f);
		Host.Run(1.2f);
		// Moving more than 5 units forward in 1.2 s is counted as a chase, not idle drift.
		Assert.True(fox.transform.position.x > x + 5f, "fox at " + fox.transform.position.x + " from " + x);
		Scene.NoErrors();
	}

	[Fact]
	public void ABiteHurtsItsTargetOncePerHalfSecond()
	{
		Host.Reset();
		Level.Ground();
		GameObject wolf = Animal("Wolf(Clone)", new Vector3(0f, 0.5f, 0f));
		// 0.5 units away is inside the 1-unit reach of the bite trigger.
		GameObject player = Level.Player(new Vector3(0.5f, 0.5f, 0f));
		Host.Frame();
		// newTarget is sent directly, so this test does not depend on the aggro trigger's timing.
		wolf.SendMessage("newTarget", player);
		Host.Run(0.4f);
		// After 0.4 s the player should hold exactly one bite: OnDamage 1 followed by enemyHit 1,
		// in that order.
		Assert.Equal(new[] { "OnDamage 1", "enemyHit 1" }, Level.Got(player).ToArray());
		Host.Run(0.2f);
		// At 0.6 s in all, a second OnDamage 1 has arrived, which fits one bite per half second.
		Assert.Equal(2, Level.Got(player).FindAll(s => s == "OnDamage 1").Count);
		Scene.NoErrors();
	}

	/// <summary>
	/// GUI carries Heard so that karma messages such as "addLightKarma 0.5" sent to it can be read
	/// back.
	/// </summary>
	static GameObject Managers()
	{
		Scene.Make("GUI", typeof(Heard));
		return Scene.Make("achievementManager", typeof(achievementManager));
	}

	/// <summary>
	/// Gives the animal 3 health, a bar child with a Renderer and three bar textures. After a first
	/// hit of 1, the kill test expects the bar to show barTextures[1].
	/// </summary>
	static enemyHealth Health(GameObject animal, int amount)
	{
		enemyHealth h = animal.GetComponent<enemyHealth>();
		h.healthAmount = amount;
		h.canHurt = true;
		// The kill test expects lastKill2 to read 4, the same number as this reincarnationType.
		h.reincarnationType = 4;
		h.healthBar = Scene.Child(animal, "bar", typeof(Renderer));
		h.barTextures = Scene.Textures(3);
		return h;
	}

	[Fact]
	public void KillingACowCountsTheKillKarmaAndTheCowAchievement()
	{
		Host.Reset();
		// saveNum 2 selects the keys that end in 2: cowsKilled2, daysWithoutKilling2 and
		// lastKill2.
		PlayerPrefs.SetInt("saveNum", 2);
		PlayerPrefs.SetInt("cowsKilled2", 9);
		PlayerPrefs.SetInt("daysWithoutKilling2", 6);
		Managers();
		Level.Ground();
		GameObject cow = Animal("Cow2(Clone)", new Vector3(0f, 0.5f, 0f));
		enemyHealth h = Health(cow, 3);
		GameObject player = Level.Player(new Vector3(30f, 0.5f, 0f));
		Host.Frame();
		// The cow is told who hit it before any gotHit.
		cow.SendMessage("hitByTarget", player);
		cow.SendMessage("gotHit", 1);
		Assert.Same(h.barTextures[1], h.healthBar.GetComponent<Renderer>().material.mainTexture);
		// A second hit of 1 in the same frame still leaves 2 of the 3 health, as the next assert
		// checks, so a hit that comes at once after another is not counted.
		cow.SendMessage("gotHit", 1);
		Assert.Equal(2, h.healthAmount);
		// After 0.6 s a hit counts again, and a hit of 2 takes the remaining 2 health to zero.
		Host.Run(0.6f);
		cow.SendMessage("gotHit", 2);
		Host.Frame();
		// cow == null relies on the engine's overloaded equality to report a destroyed object.
		Assert.True(cow == null);
		Assert.NotNull(GameObject.Find("death(Clone)"));
		Assert.Equal(4, PlayerPrefs.GetInt("lastKill2"));
		// The kill count goes from the seeded 9 to 10.
		Assert.Equal(10, PlayerPrefs.GetInt("cowsKilled2"));
		Assert.Equal(1, PlayerPrefs.GetInt("cowTipper"));
		// This counter ends in 0 rather than in the save slot, unlike the other keys.
		Assert.Equal(1, PlayerPrefs.GetInt("enemyCount0"));
		// The seeded 6 days without killing are reset to 0 by the kill.
		Assert.Equal(0, PlayerPrefs.GetInt("daysWithoutKilling2"));
		Assert.Contains("addLightKarma 0.5", Level.Got(GameObject.Find("GUI")));
		Scene.NoErrors();
	}

	[Fact]
	public void AnElderTouchingAFriendlyDeerSavesItOnce()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		// saveNum 1 makes deerType1 the deer type that is read for this slot.
		PlayerPrefs.SetInt("deerType1", 5);
		Level.Ground();
		GameObject deer = Animal("DeerFriendly(Clone)", new Vector3(0f, 0.5f, 0f));
		deer.GetComponent<groundEnemyBehavior>().isFriendly = true;
		deer.AddComponent<Collider>().isTrigger = true; // its body trigger: the aggro child's reach only its own object
		// Health also gives the deer a bar and 3 health, which the blow of 5 at the end would
		// exceed.
		enemyHealth h = Health(deer, 3);
		h.saveParticle = Scene.Child(deer, "saved", typeof(ParticleSystem));
		GameObject player = Level.Player(new Vector3(20f, 0.5f, 0f));
		Host.Frame();
		// Two touches, each 0.1 s on the deer and then 0.1 s away at x 30, so the once-only rule
		// is tested.
		for (int i = 0; i < 2; i++)
		{
			player.transform.position = new Vector3(deer.transform.position.x, 0.5f, 0f);
			Host.Run(0.1f);
			player.transform.position = new Vector3(30f, 0.5f, 0f);
			Host.Run(0.1f);
		}
		// After two touches the saved count is 1, not 2.
		Assert.Equal(1, PlayerPrefs.GetInt("deerSaved1"));
		Assert.True(h.saveParticle.GetComponent<ParticleSystem>().isPlaying);
		// A blow of 5 against 3 health must leave the saved deer alive.
		h.gotHit(5);
		Assert.True(deer != null);
		Scene.NoErrors();
	}

	[Fact]
	public void ACarnivoreEatingACarcassFillsItsHunger()
	{
		Host.Reset();
		// With no saveNum set, the keys end in 0, so hunger0 is the player's hunger at the start.
		PlayerPrefs.SetFloat("hunger0", 2f);
		// The Heard recorder sits on the child GUI/Bars, which the test reads for the hunger
		// update.
		Scene.Child(Scene.Make("GUI"), "Bars", typeof(Heard));
		GameObject player = Level.Player(new Vector3(0f, 0.5f, 0f), typeof(playerHealth));
		GameObject carcass = Animal("Rabbit(Clone)", new Vector3(1f, 0.5f, 0f));
		carcass.GetComponent<enemyHealth>().canBeEaten = true;
		Host.Frame();
		carcass.BroadcastMessage("eatMeat", player, SendMessageOptions.DontRequireReceiver);
		Host.Frame();
		// Hunger goes from the seeded 2 to 8, so one carcass adds 6.
		Assert.Equal(8f, player.GetComponent<playerHealth>().hunger);
		Assert.Contains("updateHunger 8", Level.Got(GameObject.Find("GUI/Bars")));
		Assert.True(carcass == null);
		Scene.NoErrors();
	}

	[Fact]
	public void ATortoiseRiddenOverSpikesGrantsTheRideOnce()
	{
		Host.Reset();
		Managers();
		Level.Ground();
		// A trigger box tagged spikes at x 10, two units wide, so it covers x 9 to 11 and the fox
		// standing inside it.
		Scene.Box("spikes", new Vector3(10f, 0f, 0f), new Vector3(2f, 1f, 2f), true, "spikes", typeof(spikes));
		GameObject tortoise = Animal("Tortoise(Clone)", new Vector3(4f, 0.5f, 0f));
		tortoise.GetComponent<enemyHealth>().spikesDontHurt = true;
		tortoise.GetComponent<groundEnemyBehavior>().isTortoise = true;
		// The rider starts above the tortoise, at the same x.
		GameObject rider = Level.Player(new Vector3(4f, 2f, 0f));
		GameObject fox = Animal("Fox(Clone)", new Vector3(10f, 0.5f, 0f));
		Host.Frame();
		tortoise.SendMessage("gotRide", rider);
		Host.Run(1.5f);
		// Past x 9 means the tortoise went from x 4 into the spikes within 1.5 s.
		Assert.True(tortoise.transform.position.x > 9f);
		Assert.True(tortoise != null);
		// The fox that stood in the spikes is gone, while the tortoise with spikesDontHurt is
		// still there.
		Assert.True(fox == null);
		Assert.Equal(1, PlayerPrefs.GetInt("rideATortoise"));
		Assert.Equal(1, PlayerPrefs.GetInt("tortoiseMaster"));
		// Putting the tortoise back and running again repeats the ride, and only NoErrors is
		// checked afterwards.
		tortoise.transform.position = new Vector3(4f, 0.5f, 0f);
		Host.Run(1.5f);
		Scene.NoErrors();
	}

	[Fact]
	public void AHunterShootsBulletsThatFallAndCountsItsFirstFreeze()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		// The freeze count starts at 4 for slot 1, so the first freeze here brings it to 5.
		PlayerPrefs.SetInt("hunterFreezeCount1", 4);
		Managers();
		Level.Ground();
		GameObject hunter = Scene.Make("HunterBlue(Clone)", typeof(CharacterController), typeof(Renderer), typeof(enemyHealth), typeof(hunterBehavior), typeof(hunterAnimator));
		hunter.transform.position = new Vector3(0f, 0.5f, 0f);
		hunterAnimator look = hunter.GetComponent<hunterAnimator>();
		// One 4-texture array is shared by the walk, run, jump and idle frames, and attack has its
		// own 7.
		look.walkTextures = look.runTextures = look.jumpTextures = look.idleTextures = Scene.Textures(4);
		look.attackTextures = Scene.Textures(7);
		look.frozenTexture = new Texture();
		look.frozenParticle = Scene.Prefab("ice");
		hunterBehavior hb = hunter.GetComponent<hunterBehavior>();
		hb.firePosition = Scene.Child(hunter, "gun");
		hb.bullet = Scene.Prefab("shot", typeof(Rigidbody), typeof(bullet));
		// The prefab starts without gravity, so the later check that useGravity is on shows the
		// bullet turning it on as it flies.
		hb.bullet.GetComponent<Rigidbody>().useGravity = false;
		GameObject player = Level.Player(new Vector3(6f, 0.5f, 0f));
		Host.Frame();
		hunter.SendMessage("newTarget", player);
		// The player is 6 units away. By 2.7 s a shot must exist moving at 40 units per second
		// along +x, toward the player.
		Host.Run(2.7f);
		GameObject shot = GameObject.Find("shot(Clone)");
		Assert.NotNull(shot);
		Assert.Equal(40f, shot.GetComponent<Rigidbody>().velocity.x);
		Host.Run(0.3f);
		Assert.True(shot.GetComponent<Rigidbody>().useGravity);
		Assert.Contains(hunter.GetComponent<Renderer>().material.mainTexture, look.attackTextures);
		hunter.SendMessage("gotFrozen", 5f);
		// The second freeze comes while the hunter is already frozen, and the count still moves
		// only from 4 to 5, so only the first freeze is counted.
		hunter.SendMessage("gotFrozen", 5f);
		Assert.Equal(5, PlayerPrefs.GetInt("hunterFreezeCount1"));
		Assert.Equal(1, PlayerPrefs.GetInt("putEmOnIce"));
		Host.Frame();
		Assert.Same(look.frozenTexture, hunter.GetComponent<Renderer>().material.mainTexture);
		// 5.1 s is just past the 5-second freeze, after which the ice particle exists and the
		// frozen texture has been replaced.
		Host.Run(5.1f);
		Assert.NotNull(GameObject.Find("ice(Clone)"));
		Assert.NotSame(look.frozenTexture, hunter.GetComponent<Renderer>().material.mainTexture);
		Scene.NoErrors();
	}

	[Fact]
	public void AnEnemyEnteringTheBirdsWatchBecomesItsTarget()
	{
		Host.Reset();
		GameObject player = Level.Player(new Vector3(0f, 0.5f, 0f));
		GameObject bird = Scene.Make("Cardinal(Clone)", typeof(CharacterController), typeof(AudioSource), typeof(cardinalBehavior));
		bird.transform.position = new Vector3(0f, 3f, 0f);
		bird.GetComponent<cardinalBehavior>().canAttack = true;
		bird.GetComponent<cardinalBehavior>().atkSound = new AudioClip();
		// A 10-wide watch trigger, which reaches 5 units, around the bird at height 3.
		Level.Trigger(bird, "watch", 10f, typeof(findEnemy));
		Host.Frame();
		// The wolf box appears only after the first frame, 4 units away, inside the watch reach,
		// so it is noticed by entering.
		Scene.Box("Wolf(Clone)", new Vector3(4f, 0.5f, 0f), new Vector3(1f, 1f, 1f), false, "Enemy");
		Host.Run(1f);
		Scene.NoErrors();
		// Exactly one attack sound is played in the second.
		Assert.Single(bird.GetComponent<AudioSource>().oneShots);
		// The bird started at x 0, so being past x 1 means it moved toward the wolf at x 4.
		Assert.True(bird.transform.position.x > 1f);
		Scene.NoErrors();
	}

	[Fact]
	public void ASpiderInRangePlaysItsSpitFramesThenSpitsAtThePlayer()
	{
		Host.Reset();
		Level.Ground();
		GameObject spider = Scene.Make("Spider(Clone)", typeof(CharacterController), typeof(Renderer), typeof(AudioSource), typeof(spiderBehavior), typeof(spiderAnimator));
		spider.transform.position = new Vector3(0f, 0.5f, 0.5f);
		// 50 spider frames, of which the first 10 are copied below as the spit frames.
		spider.GetComponent<spiderAnimator>().textures = Scene.Textures(50);
		spider.GetComponent<spiderBehavior>().spiderSpit = Scene.Prefab("web", typeof(Rigidbody));
		GameObject player = Level.Player(new Vector3(5f, 0.5f, 0.5f));
		Host.Frame();
		spider.SendMessage("newTarget", player);
		Texture[] spitFrames = new Texture[10];
		System.Array.Copy(spider.GetComponent<spiderAnimator>().textures, spitFrames, 10);
		// Waits up to 120 frames and stops at the first frame in which a web exists, so the
		// renderer is checked while the spit is still showing.
		for (int frame = 0; frame < 120 && GameObject.Find("web(Clone)") == null; frame++) Host.Frame();
		GameObject web = GameObject.Find("web(Clone)");
		Assert.NotNull(web);
		Assert.Contains(spider.GetComponent<Renderer>().material.mainTexture, spitFrames);
		// The player is at +x, so the web must fly in +x.
		Assert.True(web.GetComponent<Rigidbody>().velocity.x > 0f);
		Scene.NoErrors();
	}

	[Fact]
	public void ASpiderOnTheCeilingStaysThere()
	{
		Host.Reset();
		Level.Ground();
		// The ceiling is centred at y 5 and 1 high, so its underside is at y 4.5, above the spider
		// at 3.5.
		Scene.Box("ceiling", new Vector3(0f, 5f, 0f), new Vector3(400f, 1f, 4f), false, "terrain");
		GameObject spider = Scene.Make("Spider(Clone)", typeof(CharacterController), typeof(Renderer), typeof(AudioSource), typeof(spiderBehavior), typeof(spiderAnimator));
		spider.transform.position = new Vector3(0f, 3.5f, 0.5f);
		spider.GetComponent<spiderAnimator>().textures = Scene.Textures(50);
		spider.GetComponent<spiderBehavior>().onCeiling = true;
		Host.Run(1f);
		// A localScale.y of -1 is the flipped pose, and the next check shows it stays above y 3
		// rather than falling.
		Assert.Equal(-1f, spider.transform.localScale.y);
		Assert.True(spider.transform.position.y > 3f, "spider at " + spider.transform.position.y);
		Scene.NoErrors();
	}

	[Fact]
	public void ASpidersSpitHoldsThePlayerInItsWebForAWhile()
	{
		Host.Reset();
		GameObject player = Level.Player(new Vector3(0f, 0.5f, 0f));
		GameObject spit = Scene.Box("spit", new Vector3(-3f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0.5f), true, "Untagged", typeof(Rigidbody), typeof(spiderSpit));
		spit.GetComponent<Rigidbody>().useGravity = false;
		// At 20 units per second with no gravity, 0.3 s carries the spit 6 units from x -3 past
		// the player at x 0.
		spit.GetComponent<Rigidbody>().velocity = new Vector3(20f, 0f, 0f);
		Host.Run(0.3f);
		// The spit is parented to the player and the player is told caughtInWeb.
		Assert.Same(player.transform, spit.transform.parent);
		Assert.Equal(new[] { "caughtInWeb" }, Level.Got(player).ToArray());
		// 2.5 s later the player has been told breakFromWeb, only once, and the spit is destroyed.
		Host.Run(2.5f);
		Assert.Equal(new[] { "caughtInWeb", "breakFromWeb" }, Level.Got(player).ToArray());
		Assert.True(spit == null);
		Scene.NoErrors();
	}

	// A creature as its prefab holds it: a controller, its scripts, and a bite that takes its target from startAggro.
	static GameObject Creature(string name, Vector3 at, params Type[] scripts)
	{
		// No enemyHealth or aggro trigger is added, so these creatures act only on newTarget or on
		// their own scripts. The scripts are added in the order given.
		GameObject c = Scene.Make(name, typeof(CharacterController), typeof(Renderer), typeof(AudioSource));
		foreach (Type t in scripts) c.AddComponent(t);
		c.tag = "Enemy";
		c.transform.position = at;
		Level.Trigger(c, "bite", 2f, typeof(attackScript));
		return c;
	}

	/// <summary>
	/// Returns the texture on the renderer's material, which the tests check against a creature's
	/// frame arrays.
	/// </summary>
	internal static Texture Shown(GameObject go) { return go.GetComponent<Renderer>().material.mainTexture; }

	[Fact]
	public void AGhostClosesToRangeAndItsGrowingFireballHomesOnThePlayer()
	{
		Host.Reset();
		Level.Ground();
		GameObject ghost = Creature("Ghost1(Clone)", new Vector3(0f, 3f, 0.5f), typeof(projectileEnemyBehavior), typeof(projectileEnemyAnimator));
		projectileEnemyBehavior b = ghost.GetComponent<projectileEnemyBehavior>();
		b.floatingEnemy = b.isGhost = true;
		// With zero x and y velocity set, any forward movement in the first second comes from
		// closing in on the target.
		b.xVelocity = b.yVelocity = 0f;
		b.projectilePosition = Scene.Child(ghost, "mouth");
		b.projectile = Scene.Prefab("fireball", typeof(CharacterController), typeof(ghostFireball));
		// The fireball's trigger sphere has radius 1, the reach in which it meets the player.
		b.projectile.AddComponent<SphereCollider>().isTrigger = true;
		b.projectile.GetComponent<SphereCollider>().radius = 1f;
		b.projectile.GetComponent<ghostFireball>().impactParticle = Scene.Prefab("impact");
		projectileEnemyAnimator a = ghost.GetComponent<projectileEnemyAnimator>();
		a.floatingEnemy = true;
		a.idleTextures = a.runTextures = a.jumpTextures = Scene.Textures(2, "frame");
		a.attackTextures = Scene.Textures(3, "frame");
		// The player starts 16 units away, so the ghost must first close in before it fires.
		GameObject player = Level.Player(new Vector3(16f, 2f, 0.5f));
		Host.Frame();
		ghost.SendMessage("newTarget", player);
		Host.Run(1f);
		Assert.True(ghost.transform.position.x > 3f, "ghost at " + ghost.transform.position.x);
		Host.Run(0.8f);
		Assert.Contains(Shown(ghost), a.attackTextures);
		// The fireball starts as a child of the ghost, found by the path
		// Ghost1(Clone)/fireball(Clone).
		Assert.NotNull(GameObject.Find("Ghost1(Clone)/fireball(Clone)"));
		Host.Run(1.5f);
		// The first message the player gets is a 4-point hit from the fireball. After it the
		// impact particle exists and the fireball is gone.
		Assert.Equal("OnDamage 4", Level.Got(player)[0]);
		Assert.NotNull(GameObject.Find("impact(Clone)"));
		Assert.Null(GameObject.Find("fireball(Clone)"));
		Scene.NoErrors();
	}

	[Fact]
	public void ABaboonThrowsACoconutEveryFewSecondsThatBreaksOnTheGround()
	{
		Host.Reset();
		Level.Ground();
		GameObject baboon = Creature("Baboon(Clone)", new Vector3(0f, 0.5f, 0f), typeof(baboonBehavior), typeof(baboonAnimator));
		baboonBehavior b = baboon.GetComponent<baboonBehavior>();
		b.projectilePoint = Scene.Child(baboon, "hand");
		b.projectile = Scene.Prefab("coconut", typeof(CharacterController), typeof(coconutBehavior));
		b.projectile.GetComponent<coconutBehavior>().breakParticle = Scene.Prefab("shell");
		b.projectile.GetComponent<CharacterController>().height = 0.5f;
		// The hand point is 1 unit above the baboon, where the coconut appears.
		b.projectilePoint.transform.localPosition = new Vector3(0f, 1f, 0f);
		b.idleSound = new AudioClip();
		baboonAnimator a = baboon.GetComponent<baboonAnimator>();
		a.idleTextures = Scene.Textures(2, "frame");
		a.throwTextures = Scene.Textures(4, "frame");
		// The player is at x -8, to the left, which the next assert sees as localScale.x -1.
		GameObject player = Level.Player(new Vector3(-8f, 2f, 0f));
		Host.Frame();
		baboon.SendMessage("newTarget", player);
		Host.Frame();
		Assert.Equal(-1f, baboon.transform.localScale.x);
		// By 2.6 s the baboon shows a throw frame, and by 3.1 s a coconut exists.
		Host.Run(2.6f);
		Assert.Contains(Shown(baboon), a.throwTextures);
		Host.Run(0.5f);
		GameObject coconut = GameObject.Find("coconut(Clone)");
		Assert.NotNull(coconut);
		Host.Frame();
		// One frame after it appears, the coconut has moved left past x -0.2, toward the player.
		Assert.True(coconut.transform.position.x < -0.2f);
		Host.Run(1f);
		// Within a second the coconut breaks on the ground: it is destroyed and a shell prefab
		// appears.
		Assert.True(coconut == null);
		Assert.NotNull(GameObject.Find("shell(Clone)"));
		Scene.NoErrors();
	}

	[Fact]
	public void ABatSwoopsFromItsCeilingABabyEagleLungesAndAFrogHops()
	{
		Host.Reset();
		Random.InitState(2);
		Level.Ground();
		// The ceiling's underside is at y 6.5, above the bat, which starts at y 5.
		Scene.Box("ceiling", new Vector3(0f, 7f, 0f), new Vector3(40f, 1f, 4f));
		GameObject player = Level.Player(new Vector3(3f, 0f, 0.5f));
		GameObject bat = Creature("Bat(Clone)", new Vector3(0f, 5f, 0.5f), typeof(batBehavior));
		GameObject eagle = Creature("BabyEagle(Clone)", new Vector3(-6f, 0.5f, 0f), typeof(babyEagleBehavior));
		eagle.GetComponent<babyEagleBehavior>().speed = 5f;
		// The frog gets no newTarget, so its hops come from its own script.
		GameObject frog = Creature("Frog(Clone)", new Vector3(-15f, 0.5f, 0f), typeof(poisonFrog));
		frog.GetComponent<poisonFrog>().jumpTextures = Scene.Textures(4, "frame");
		frog.GetComponent<poisonFrog>().jumpSound = new AudioClip();
		Host.Frame();
		bat.SendMessage("newTarget", player);
		eagle.SendMessage("newTarget", player);
		// Starting values of 0 and 9 lie outside the heights expected, so the first frames replace
		// them.
		float top = 0f, low = 9f;
		for (int i = 0; i < 240; i++)
		{
			Host.Frame();
			top = Math.Max(top, frog.transform.position.y);
			low = Math.Min(low, bat.transform.position.y);
		}
		// The bat came down at least half a unit below its start, and the frog rose above y 2.
		Assert.True(low < 4.5f, "bat down to " + low);
		Assert.True(top > 2f, "frog up to " + top);
		Assert.Contains(Shown(frog), frog.GetComponent<poisonFrog>().jumpTextures);
		// The eagle started at x -6 and has moved past x 0 toward the player at x 3.
		Assert.True(eagle.transform.position.x > 0f);
		Assert.Contains("OnDamage 1", Level.Got(player));
		Scene.NoErrors();
	}

	[Fact]
	public void AnOwlAttacksOnlyInTheHoursItHunts()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		// With startTime1 at 20 and attackDay set, the owl must not move for 3 s.
		PlayerPrefs.SetFloat("startTime1", 20f);
		Level.Ground();
		GameObject player = Level.Player(new Vector3(2f, 0f, 0f));
		GameObject owl = Creature("Owl(Clone)", new Vector3(0f, 6f, 0f), typeof(owlBehavior), typeof(owlAnimator));
		owl.AddComponent<SphereCollider>().isTrigger = true;
		owl.GetComponent<owlBehavior>().attackDay = true;
		owl.GetComponent<owlBehavior>().bloodAnimation = Scene.Prefab("feathers");
		owl.GetComponent<owlAnimator>().textures = Scene.Textures(7, "frame");
		Host.Run(3f);
		Assert.Equal(new Vector3(0f, 6f, 0f), owl.transform.position);
		// With startTime1 changed to 10, the same owl attacks within 7.6 s.
		PlayerPrefs.SetFloat("startTime1", 10f);
		Host.Run(7.6f);
		Assert.NotEmpty(Level.Got(player));
		// Every message the player got is a 1-point hit.
		Assert.All(Level.Got(player), m => Assert.Equal("OnDamage 1", m));
		Assert.NotNull(GameObject.Find("feathers(Clone)"));
		Assert.NotNull(Shown(owl));
		Scene.NoErrors();
	}

	[Fact]
	public void APiranhaLungesAtThePlayerOnlyWhileItSwims()
	{
		Host.Reset();
		Random.InitState(4);
		Level.Ground();
		// The water trigger covers x -10 to 10 and y -0.5 to 4.5. The piranha starts at x -15, y
		// 8, outside it.
		Scene.Box("underwater", new Vector3(0f, 2f, 0f), new Vector3(20f, 5f, 4f), true, "water");
		GameObject player = Level.Player(new Vector3(4f, 1f, 0f));
		GameObject fish = Creature("Piranha(Clone)", new Vector3(-15f, 8f, 0f), typeof(piranhaBehavior), typeof(piranhaAnimator));
		fish.GetComponent<CharacterController>().height = 1f;
		fish.GetComponent<piranhaAnimator>().swim = Scene.Textures(2, "frame");
		fish.GetComponent<piranhaAnimator>().attack = fish.GetComponent<piranhaAnimator>().attackUp = Scene.Textures(3, "frame");
		Host.Frame();
		fish.SendMessage("newTarget", player);
		Host.Run(1f);
		// Outside water the fish falls below y 1 without moving toward the player, who is not
		// hurt.
		Assert.True(fish.transform.position.y < 1f && fish.transform.position.x < -12f);
		Assert.Empty(Level.Got(player));
		// Moving the fish inside the water lets the same target bring a hit within 2 s.
		fish.transform.position = new Vector3(0f, 2f, 0f);
		Host.Run(2f);
		Assert.Contains("OnDamage 1", Level.Got(player));
		Scene.NoErrors();
	}

	[Fact]
	public void AGroundAnimalPatrolsWithItsWalkFramesAndFacing()
	{
		Host.Reset();
		// Seed 7 fixes the wandering so that over 600 frames the fox reaches more than three
		// rounded x positions, shows a walk frame and faces left at least once.
		Random.InitState(7);
		Level.Ground();
		GameObject fox = Animal("Fox(Clone)", new Vector3(0f, 0.5f, 0f));
		groundEnemyAnimator a = fox.AddComponent<groundEnemyAnimator>();
		a.idleTextures = a.runTextures = a.jumpTextures = a.attackTextures = Scene.Textures(2, "frame");
		a.walkTextures = Scene.Textures(4, "frame");
		HashSet<float> xs = new HashSet<float>();
		bool walked = false, faced = false;
		for (int i = 0; i < 600; i++)
		{
			Host.Frame();
			// Rounding to whole units keeps jitter from counting as distinct positions.
			xs.Add((float)Math.Round(fox.transform.position.x));
			walked |= Array.IndexOf(a.walkTextures, Shown(fox)) >= 0;
			faced |= fox.transform.localScale.x < 0f;
		}
		Assert.True(xs.Count > 3 && walked && faced);
		Scene.NoErrors();
	}

	[Fact]
	public void AChasingAnimalJumpsAGapInTheGround()
	{
		Host.Reset();
		// The near bank spans x -20 to 0 and the far bank x 6 to 26, leaving a 6-unit gap over a
		// river bed at y -20.
		Scene.Box("bank", new Vector3(-10f, -1f, 0f), new Vector3(20f, 1f, 4f), false, "terrain");
		Scene.Box("far bank", new Vector3(16f, -1f, 0f), new Vector3(20f, 1f, 4f), false, "terrain");
		Scene.Box("river bed", new Vector3(0f, -20f, 0f), new Vector3(100f, 1f, 4f), false, "terrain");
		GameObject wolf = Animal("Wolf(Clone)", new Vector3(-4f, 0.5f, 0f));
		GameObject player = Level.Player(new Vector3(10f, 0.5f, 0f));
		Host.Frame();
		wolf.SendMessage("newTarget", player);
		Host.Run(2f);
		// Past x 6 and above y 0 means the wolf landed on the far bank rather than falling into
		// the river bed.
		Assert.True(wolf.transform.position.x > 6f && wolf.transform.position.y > 0f, "wolf at " + wolf.transform.position);
		Scene.NoErrors();
	}

	[Fact]
	public void AnAnimalThatEatsStealsTheFoodItRunsInto()
	{
		Host.Reset();
		Level.Ground();
		GameObject bear = Animal("Bear(Clone)", new Vector3(0f, 0.5f, 0f));
		bear.GetComponent<groundEnemyBehavior>().canEat = true;
		GameObject player = Level.Player(new Vector3(12f, 0.5f, 0f));
		// The berries sit at x 5, between the bear and the player at x 12, so the chase runs
		// through them.
		GameObject berries = Scene.Box("berries", new Vector3(5f, 0f, 0f), new Vector3(1f, 1f, 1f), true, "Food", typeof(Heard));
		Host.Frame();
		bear.SendMessage("newTarget", player);
		Host.Run(1.5f);
		Assert.Contains("stoleFood", Level.Got(berries));
		Scene.NoErrors();
	}

	[Fact]
	public void SkunkCabbageScaresAChaserOffForFiveSeconds()
	{
		Host.Reset();
		Level.Ground();
		GameObject fox = Animal("Fox(Clone)", new Vector3(0f, 0.5f, 0f));
		GameObject player = Level.Player(new Vector3(12f, 0.5f, 0f));
		// The cabbage trigger sits at x 4, between the fox and the player at x 12, on the chase
		// path.
		Scene.Box("cabbage", new Vector3(4f, 0.5f, 0f), new Vector3(1f, 2f, 2f), true, "Untagged", typeof(skunkcabbage));
		Host.Frame();
		fox.SendMessage("newTarget", player);
		Host.Run(3f);
		float fled = fox.transform.position.x;
		// After 3 s the fox is behind its start, left of x -5.
		Assert.True(fled < -5f);
		Host.Run(4f);
		// For the next 4 s it keeps fleeing, more than 20 units further left.
		Assert.True(fox.transform.position.x < fled - 20f);
		fled = fox.transform.position.x;
		Host.Run(1f);
		// In the following second it moves less than a unit further left, so the flight has ended.
		Assert.True(fox.transform.position.x > fled - 1f);
		Scene.NoErrors();
	}

	[Fact]
	public void ATamedAnimalTurnsFriendlyAndABlowKnocksItBack()
	{
		Host.Reset();
		Level.Ground();
		GameObject wolf = Animal("Wolf(Clone)", new Vector3(0f, 0.5f, 0f));
		groundEnemyBehavior b = wolf.GetComponent<groundEnemyBehavior>();
		// The bite is found by the path Wolf(Clone)/bite under the animal.
		b.biteObject = GameObject.Find("Wolf(Clone)/bite");
		b.tameParticle = Scene.Child(wolf, "hearts");
		b.tameParticle.SetActive(false);
		GameObject player = Level.Player(new Vector3(8f, 0.5f, 0f));
		Host.Frame();
		wolf.SendMessage("newTarget", player);
		// The tame trigger box is 3 by 3, centred on the wolf, and is made after newTarget.
		Scene.Box("tame", new Vector3(0f, 0.5f, 0f), new Vector3(3f, 3f, 2f), true, "Untagged", typeof(tameAnimal));
		Host.Run(0.6f);
		Assert.Equal("Friendly", wolf.tag);
		// Taming shows the hearts and turns off the bite object.
		Assert.True(b.tameParticle.activeSelf && !b.biteObject.activeSelf);
		Vector3 at = wolf.transform.position;
		wolf.SendMessage("hitFromLeft");
		Host.Run(0.2f);
		// hitFromLeft throws the wolf more than a unit to the left and up within 0.2 s.
		Assert.True(wolf.transform.position.x < at.x - 1f && wolf.transform.position.y > at.y);
		Host.Run(2f);
		// Although it had been targeting the player, the tamed wolf sends the player nothing.
		Assert.Empty(Level.Got(player));
		Scene.NoErrors();
	}
}
