/*
 * Scene-level tests for the game's hazards: spikes, thorns, breakable crates and treasure blocks,
 * rain on a fire, the pressure-plate arrow trap, a rolling boulder, and reviving inside spikes.
 * Each test resets the host and builds only the objects that the hazard touches, using the Scene,
 * Level and Deer helpers. It then advances simulated time with Host.Run or Host.Frame. Finally it
 * checks for destroyed objects, spawned "(Clone)" prefabs, PlayerPrefs keys, or the messages that
 * a Heard component recorded. Comparing a destroyed object with null relies on
 * UnityEngine.Object's overloaded equality, which reports destroyed objects as null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HazardTests
{
	[Fact]
	public void SpikesKillTheAnimalsAndBabyToadsThatFallInButNotThePlayer()
	{
		Host.Reset();
		Scene.Box("spikes", new Vector3(0f, 0f, 0f), new Vector3(6f, 1f, 2f), true, "spikes", typeof(spikes));
		GameObject fox = Scene.Box("Fox(Clone)", new Vector3(-2f, 0f, 0f), new Vector3(1f, 1f, 1f), false, "Enemy", typeof(Renderer), typeof(enemyHealth));
		fox.GetComponent<enemyHealth>().deathAnimation = Scene.Prefab("foxDeath");
		// Instantiate names its copies with a "(Clone)" suffix, the same suffix that the
		// death-effect lookups below expect.
		GameObject baby = (GameObject)UnityEngine.Object.Instantiate(BossTests.BabyToad(), new Vector3(2f, 0f, 0f), Quaternion.identity);
		// The player stands in the middle of the spikes too, and the last check expects it to
		// survive the same overlap that kills both animals.
		GameObject player = Level.Player(new Vector3(0f, 0f, 0f));
		Host.Run(0.1f);
		Assert.True(fox == null);
		Assert.True(baby == null);
		Assert.NotNull(GameObject.Find("foxDeath(Clone)"));
		Assert.NotNull(GameObject.Find("babyDeath(Clone)"));
		Assert.True(player != null);
		Scene.NoErrors();
	}

	[Fact]
	public void SpikesKillAFoxWhoseBodyWalksInNotOneWhoseAggroZoneOnlyOverlapsThem()
	{
		Host.Reset();
		Level.Ground();
		Scene.Box("spikes", new Vector3(0f, 0f, 0f), new Vector3(2f, 1f, 2f), true, "spikes", typeof(spikes));
		// At x = 6 the fox's body is clear of the 2-wide spikes at the origin, so the first run
		// checks that an overlap by anything else, such as its aggro zone, leaves the fox alive.
		GameObject fox = EnemyTests.Animal("Fox(Clone)", new Vector3(6f, 0.5f, 0f));
		Host.Run(0.1f);
		Assert.True(fox != null);
		// Moving the body 6 units left puts it on the spikes, and a single frame is enough for the
		// kill.
		fox.GetComponent<CharacterController>().Move(new Vector3(-6f, 0f, 0f));
		Host.Frame();
		Assert.True(fox == null);
		Scene.NoErrors();
	}

	[Fact]
	public void ThornsHurtThePlayerEveryHalfSecondAndAnimalsToo()
	{
		Host.Reset();
		GameObject cam = Scene.GameplayCamera(typeof(Heard));
		// The camera carries Heard so that each hit it is told about can be counted alongside the
		// player's.
		Scene.Box("thorns", Vector3.zero, new Vector3(6f, 1f, 2f), true, "Untagged", typeof(hurtTrigger)).GetComponent<hurtTrigger>().blood = Scene.Prefab("blood");
		GameObject player = Level.Player(new Vector3(-2f, 0f, 0f));
		Host.Run(1.1f);
		// The test expects exactly three hits in 1.1 seconds of standing in the thorns, and one
		// camera message per hit.
		Assert.Equal(new[] { "OnDamage 1", "OnDamage 1", "OnDamage 1" }, Level.Got(player).ToArray());
		Assert.Equal(3, Level.Got(cam).Count);
		// Moving the player to x = 20 takes it far past the 6-wide thorns, so only the elk is hurt
		// from here on.
		player.transform.position = new Vector3(20f, 0f, 0f);
		GameObject elk = Scene.Box("Elk(Clone)", new Vector3(2f, 0f, 0f), new Vector3(1f, 1f, 1f), false, "Enemy", typeof(Renderer), typeof(enemyHealth));
		// canHurt is set so the elk can take damage, and 0.6 seconds then costs it exactly one
		// point, from 5 to 4.
		elk.GetComponent<enemyHealth>().canHurt = true;
		elk.GetComponent<enemyHealth>().healthAmount = 5;
		Host.Run(0.6f);
		Assert.Equal(4, elk.GetComponent<enemyHealth>().healthAmount);
		Scene.NoErrors();
	}

	/// <summary>
	/// Builds a breakable box with two acorn drops, a splinters death prefab and camera shake, with
	/// the drop limit off. The name is a parameter so that the treasure test can call it
	/// "treasure-block(Clone)".
	/// </summary>
	static objectHealth Crate(string name)
	{
		objectHealth crate = Scene.Box(name, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), false, "Untagged", typeof(Renderer), typeof(objectHealth)).GetComponent<objectHealth>();
		crate.useDropLimit = false;
		crate.itemDrop = new GameObject[] { Scene.Prefab("acorn"), Scene.Prefab("acorn") };
		crate.deathPrefab = Scene.Prefab("splinters");
		crate.useCameraShake = true;
		return crate;
	}

	[Fact]
	public void ACrateBreaksOnlyToTheDashAndDropsItsItems()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		GameObject cam = Scene.GameplayCamera(typeof(Heard));
		objectHealth crate = Crate("crate");
		Host.Frame();
		// Without the dash power, this hit must leave the crate standing.
		crate.SendMessage("gotHit", 1);
		Host.Frame();
		Assert.True(crate != null);
		// The key is "dashPower" plus the save number set above, so this grants the dash for save
		// 1, and the same hit now breaks the crate.
		PlayerPrefs.SetInt("dashPower1", 1);
		crate.SendMessage("gotHit", 1);
		Host.Frame();
		Assert.True(crate == null);
		Assert.NotNull(GameObject.Find("splinters(Clone)"));
		Assert.NotNull(GameObject.Find("acorn(Clone)"));
		// Exactly one shake is expected, for the break, and none for the hit that left the crate
		// standing.
		Assert.Equal(new[] { "startShaking" }, Level.Got(cam).ToArray());
		Scene.NoErrors();
	}

	[Fact]
	public void ATreasureBlockBrokenByAProjectileCountsTowardTheTreasureHunter()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 2);
		// Starting the save-2 count at 9 means this one break takes it to 10, and the test expects
		// the treasureHunter flag to be set at that point.
		PlayerPrefs.SetInt("treasureCount2", 9);
		Scene.GameplayCamera(typeof(Heard));
		Scene.Make("achievementManager", typeof(achievementManager));
		objectHealth block = Crate("treasure-block(Clone)");
		Host.Frame();
		// The block is hit with projectileHit, not gotHit, and it breaks even though no dash power
		// was granted.
		block.SendMessage("projectileHit", 1);
		Host.Frame();
		Assert.True(block == null);
		Assert.Equal(10, PlayerPrefs.GetInt("treasureCount2"));
		Assert.Equal(1, PlayerPrefs.GetInt("treasureHunter"));
		Scene.NoErrors();
	}

	[Fact]
	public void RainDousesAForestFireForLightKarma()
	{
		Host.Reset();
		Scene.Make("GUI", typeof(Heard));
		Level.Ground();
		GameObject flame = Scene.Box("forestfireSingle(Clone)", new Vector3(0f, 1f, 0f), new Vector3(1f, 1f, 1f), true, "Untagged", typeof(fire));
		Host.Frame();
		// A box tagged "rain" is placed over the flame, which has already had a frame to start.
		Scene.Box("drops", new Vector3(0f, 1f, 0f), new Vector3(1f, 1f, 1f), true, "rain");
		Host.Run(1f);
		// After one second the flame has shrunk but still exists. By 2.2 seconds it is gone, and
		// the GUI has received one addLightKarma of 0.25.
		Assert.True(flame.transform.localScale.x < 1f);
		Host.Run(1.2f);
		Assert.True(flame == null);
		Assert.Equal(new[] { "addLightKarma 0.25" }, Level.Got(GameObject.Find("GUI")).ToArray());
		Scene.NoErrors();
	}

	[Fact]
	public void AStepOnThePressurePlateShootsArrowsBothWaysAndTheTrapReArms()
	{
		Host.Reset();
		GameObject shooter = Scene.Make("arrowTrap", typeof(AudioSource), typeof(arrowShot));
		shooter.transform.position = new Vector3(0f, 5f, 0f);
		// Gravity is off so the arrows fly level and their spread along x is easy to check.
		GameObject arrow = Scene.Prefab("arrow", typeof(Rigidbody));
		arrow.GetComponent<Rigidbody>().useGravity = false;
		arrow.tag = "arrow";
		shooter.GetComponent<arrowShot>().arrow = arrow;
		GameObject plate = Scene.Box("plate", Vector3.zero, new Vector3(2f, 1f, 2f), true, "Untagged", typeof(AudioSource), typeof(pressurePlate));
		plate.GetComponent<pressurePlate>().targets = new GameObject[] { shooter };
		// The player starts 10 units off the plate and is moved onto it only after a frame has
		// run.
		GameObject player = Level.Player(new Vector3(10f, 0f, 0f));
		Host.Frame();
		player.transform.position = Vector3.zero;
		Host.Run(0.2f);
		GameObject[] arrows = GameObject.FindGameObjectsWithTag("arrow");
		Assert.Equal(2, arrows.Length);
		// A product below -1 needs the two arrows to be on opposite sides of the trap and well
		// apart; for example, x = 1.5 and -1.5 give -2.25.
		Assert.True(arrows[0].transform.position.x * arrows[1].transform.position.x < -1f);
		Assert.True(plate.transform.position.y < -0.3f);
		Host.Run(0.1f);
		// Stepping off and waiting 2.5 seconds must raise the plate back to 0, and a second step
		// then plays a second one-shot sound.
		player.transform.position = new Vector3(10f, 0f, 0f);
		Host.Run(2.5f);
		Assert.Equal(0f, plate.transform.position.y);
		player.transform.position = Vector3.zero;
		Host.Run(0.1f);
		Assert.Equal(2, plate.GetComponent<AudioSource>().oneShots.Count);
		Scene.NoErrors();
	}

	[Fact]
	public void ARollingBoulderHurtsAndBreaksOnWhatItHitsAndLeftoversGoInTime()
	{
		Host.Reset();
		GameObject boulder = Scene.Box("boulder", new Vector3(-4f, 0f, 0f), new Vector3(1f, 1f, 1f), true, "Untagged", typeof(Rigidbody), typeof(objectDamage));
		boulder.GetComponent<Rigidbody>().useGravity = false;
		// At 10 units a second from x = -4, the boulder reaches the fox well inside the 0.5-second
		// run.
		boulder.GetComponent<Rigidbody>().velocity = new Vector3(10f, 0f, 0f);
		boulder.GetComponent<objectDamage>().bloodAnimation = Scene.Prefab("blood");
		// The fox carries Heard instead of enemy scripts, so the damage messages it receives are
		// recorded in order.
		GameObject fox = Scene.Box("Fox(Clone)", Vector3.zero, new Vector3(1f, 1f, 1f), false, "Enemy", typeof(Heard));
		GameObject dust = Scene.Make("dust", typeof(objectLife));
		GameObject rubble = Scene.Make("rubble", typeof(objectLife));
		// Both leftovers live 0.3 seconds. When its time is up, dust is only deactivated, while
		// rubble, with completeDestroy set, is destroyed.
		dust.GetComponent<objectLife>().lifeTime = rubble.GetComponent<objectLife>().lifeTime = 0.3f;
		rubble.GetComponent<objectLife>().completeDestroy = true;
		Host.Run(0.5f);
		Assert.Equal(new[] { "OnDamage 1", "enemyHit 1" }, Level.Got(fox).ToArray());
		Assert.True(boulder == null);
		Assert.NotNull(GameObject.Find("blood(Clone)"));
		Assert.True(dust != null && !dust.activeSelf && rubble == null);
		Scene.NoErrors();
	}

	[Fact]
	public void APlayerRevivedInsideSpikesIsTeleportedOutOfThem()
	{
		Host.Reset();
		PlayerPrefs.SetInt("lifeEssence1", 1);
		Deer.Level();
		Deer.Make().GetComponent<CharacterController>().height = 1f;
		Scene.Make("deerskull(Clone)");
		Scene.Child(Deer.Player, "teleport", typeof(teleportRaycast)).GetComponent<teleportRaycast>().teleportParticle = Scene.Prefab("sparkle");
		Scene.Box("spikes", new Vector3(0f, 0.5f, 0.5f), new Vector3(4f, 2f, 2f), true, "spikes");
		// After 5.5 seconds the player takes 10 points of damage while inside the spikes box, and
		// then gets 5 more seconds to come back.
		Host.Run(5.5f);
		Deer.Player.SendMessage("OnDamage", 10);
		Host.Run(5f);
		Assert.NotNull(GameObject.Find("Player/sparkle(Clone)"));
		// The spikes box is 4 wide at the origin, so x > 4 is outside it, and the tag is expected
		// to be back to "Player" after the revive.
		Assert.True(Deer.Player.transform.position.x > 4f);
		Assert.Equal("Player", Deer.Player.tag);
		Scene.NoErrors();
	}
}
