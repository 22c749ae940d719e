/*
 * Tests each learned spell by building a grounded player with playerHealth and playerPowers,
 * casting a spell by its id, and checking what happens to Heard targets and to the energy reported
 * to the GUI bars. Cast broadcasts checkAssignType with the spell id. The ids follow the powers
 * slots in order, 101 for slot 0 up to 110 for slot 9, so the objects passed to Player fill slots
 * from 0 and a null leaves a slot empty. Heard components record the messages they receive, and
 * the bars' "updateEnergy" entries give the energy after each cast. For example, lightning takes
 * 20 down to 13, a cost of 7.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// The learned spells, cast through playerPowers with the energy playerHealth holds.
public class PowersTests
{
	/// The grounded player with its powers and stats, after its fall from the sky.
	internal static GameObject Player(float energy, params GameObject[] powers)
	{
		// Slot 1, so the energy1 and health1 keys set here are the ones the player loads.
		PlayerPrefs.SetInt("saveNum", 1);
		PlayerPrefs.SetFloat("energy1", energy);
		PlayerPrefs.SetInt("health1", 5);
		// GUI/Bars carries a Heard so the tests can read every update message the stats send.
		Scene.Child(Scene.Make("GUI"), "Bars", typeof(Heard));
		Scene.GameplayCamera(typeof(camerashake));
		Scene.Box("floor", Vector3.zero, new Vector3(200, 1, 10));
		GameObject player = Scene.Player(new Vector3(0, 1.6f, 0), typeof(CharacterController), typeof(NetworkView), typeof(AudioSource), typeof(playerHealth), typeof(playerPowers));
		// Pushed down onto the floor box; the 4.4 s run below lets the opening seconds pass before
		// any cast.
		player.GetComponent<CharacterController>().Move(new Vector3(0, -1, 0));
		playerPowers pp = player.GetComponent<playerPowers>();
		// Ten power slots and nineteen item slots; only the first powers.Length slots get the
		// passed objects, in order.
		pp.powers = new GameObject[10];
		pp.items = new GameObject[19];
		for (int i = 0; i < powers.Length; i++) pp.powers[i] = powers[i];
		Host.Run(4.4f);
		return player;
	}

	internal static Heard Target(string tag, float x, float y = 1.5f)
	{
		// A 1 x 3 x 1 box centred at (x, y, 0) with the given tag, and a Heard that records what
		// spells send it.
		return Scene.Box("target", new Vector3(x, y, 0), new Vector3(1, 3, 1), true, tag, typeof(Heard)).GetComponent<Heard>();
	}

	internal static void Cast(GameObject player, int id)
	{
		// DontRequireReceiver keeps the broadcast from raising an error when no script on the
		// player handles checkAssignType.
		player.BroadcastMessage("checkAssignType", new Vector2(1, id), SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Every message the bars' Heard has recorded, in the order received.
	/// </summary>
	static List<string> Bars() { return GameObject.Find("GUI/Bars").GetComponent<Heard>().got; }

	static GameObject Trigger(string name, Vector3 size, params System.Type[] scripts)
	{
		GameObject go = Scene.Prefab(name, scripts);
		// The collider is made a trigger of the given size, so overlaps, not collisions, bring the
		// spell into play.
		Collider c = go.AddComponent<Collider>();
		c.isTrigger = true;
		c.size = size;
		return go;
	}

	static GameObject Ball(bool ice)
	{
		GameObject ball = Scene.Prefab(ice ? "iceball" : "fireball", typeof(Renderer), typeof(CharacterController), typeof(iceAndFireball));
		ball.GetComponent<CharacterController>().radius = 0.2f;
		ball.GetComponent<CharacterController>().height = 0.4f;
		iceAndFireball b = ball.GetComponent<iceAndFireball>();
		b.isIce = ice;
		// Charge and blast share one pair of textures.
		b.chargeTextures = b.blastTextures = Scene.Textures(2);
		return ball;
	}

	[Fact]
	public void AFireballAndAnIceballChargeWhileHeldAndHitWhenReleased()
	{
		Host.Reset();
		// Fireball in slot 0 (id 101) and iceball in slot 1 (id 102), with 20 energy.
		GameObject player = Player(20, Ball(false), Ball(true));
		Heard enemy = Target("Enemy", 5);
		foreach (int id in new[] { 101, 102 })
		{
			// Holding shift while casting keeps the ball charging on the player; after 1 s its
			// scale is past 0.35, and releasing shift lets it fly at the enemy 5 units ahead.
			Input.SetKey("left shift", true);
			Cast(player, id);
			Host.Run(1f);
			Assert.True(GameObject.Find("Player/" + (id == 101 ? "fireball" : "iceball") + "(Clone)").transform.localScale.x > 0.35f);
			Input.SetKey("left shift", false);
			Host.Frame();
			// Releasing the pad's power button once the ball flies does nothing more.
			Scene.Press("p1power");
			Host.Run(1f);
		}
		// The fire hit sends hitWithFire and then 2 damage, and the ice hit freezes for 6; the two
		// balls together take energy from 20 to 12.
		Assert.Equal(new[] { "hitWithFire", "gotHit 2", "gotFrozen 6" }, enemy.got.ToArray());
		Assert.Contains("updateEnergy 12", Bars());
		Scene.NoErrors();
	}

	[Fact]
	public void WithoutEnoughEnergyOrGroundNoSpellIsCast()
	{
		Host.Reset();
		GameObject vine = Scene.Prefab("vine");
		// Lightning in slot 4 (id 105) and vine in slot 6 (id 107), with 1.5 energy; the vine is
		// cast after the player is lifted off the floor.
		GameObject player = Player(1.5f, null, null, null, null, Trigger("lightning", Vector3.one), null, vine);
		Cast(player, 105);
		player.GetComponent<CharacterController>().Move(new Vector3(0, 1, 0));
		Cast(player, 107);
		Host.Frame();
		Assert.Null(GameObject.Find("lightning(Clone)"));
		Assert.Null(GameObject.Find("vine(Clone)"));
		// The only energy update is the starting 1.5, so neither cast spent anything or spawned
		// its object.
		Assert.Equal(new[] { "updateEnergy 1.5" }, Bars().FindAll(s => s.StartsWith("updateEnergy")).ToArray());
	}

	[Fact]
	public void HailFallsOnEnemiesForTenSeconds()
	{
		Host.Reset();
		// A 20 x 30 x 10 trigger, so the enemy 3 units away is inside the storm.
		GameObject hail = Trigger("hail", new Vector3(20, 30, 10), typeof(ParticleSystem), typeof(hailStorm));
		hail.GetComponent<hailStorm>().hailHit = Scene.Child(hail, "hit");
		GameObject player = Player(20, null, null, hail);
		Heard enemy = Target("Enemy", 3);
		Cast(player, 103);
		// 3.5 s of hail gives three hits of 1; by 12.5 s the storm object is gone, and it cost 6
		// energy (20 to 14).
		Host.Run(3.5f);
		Assert.Equal(new[] { "gotHit 1", "gotHit 1", "gotHit 1" }, enemy.got.ToArray());
		Host.Run(9f);
		Assert.Null(GameObject.Find("hail(Clone)"));
		Assert.Contains("updateEnergy 14", Bars());
		Scene.NoErrors();
	}

	[Fact]
	public void TheFireShieldBurnsTouchingEnemiesAndGoesOutAfterTenSeconds()
	{
		Host.Reset();
		GameObject burn = Scene.Prefab("burn", typeof(burnEnemy));
		GameObject player = Player(20);
		GameObject shield = Scene.Child(player, "shield", typeof(fireShield));
		Collider c = shield.AddComponent<Collider>();
		c.isTrigger = true;
		c.size = new Vector3(8, 8, 8);
		shield.GetComponent<fireShield>().burnObject = burn;
		shield.SetActive(false);
		// The shield is a disabled child of the player put straight into slot 3 (id 104); the cast
		// turns it on.
		player.GetComponent<playerPowers>().powers[3] = shield;
		Heard enemy = Target("Enemy", 1.5f);
		Cast(player, 104);
		Host.Run(5f);
		// Each burn sends hitWithFire and then 1 damage: four burns in the first 5 s, and by 11 s
		// the shield is off again. Cost 6 (20 to 14).
		Assert.Equal(new[] { "hitWithFire", "gotHit 1", "hitWithFire", "gotHit 1", "hitWithFire", "gotHit 1", "hitWithFire", "gotHit 1" }, enemy.got.ToArray());
		Host.Run(6f);
		Assert.False(shield.activeSelf);
		Assert.Contains("updateEnergy 14", Bars());
		Scene.NoErrors();
	}

	[Fact]
	public void LightningStrikesAheadAndShakesTheCamera()
	{
		Host.Reset();
		GameObject bolt = Trigger("lightning", new Vector3(2, 12, 2), typeof(Renderer), typeof(lightningStrike));
		bolt.GetComponent<lightningStrike>().lightningLight = Scene.Child(bolt, "light", typeof(Light)).GetComponent<Light>();
		GameObject player = Player(20, null, null, null, null, bolt);
		Heard enemy = Target("Enemy", 6);
		// The enemy at x 6 takes 5 damage within 0.1 s, the camera moves off its rest position,
		// and energy goes from 20 to 13.
		Cast(player, 105);
		Host.Run(0.1f);
		Assert.Equal(new[] { "gotHit 5" }, enemy.got.ToArray());
		Assert.NotEqual(Vector3.zero, GameObject.Find("001 - Camera/Gameplay Camera").transform.localPosition);
		Assert.Contains("updateEnergy 13", Bars());
		Scene.NoErrors();
	}

	[Fact]
	public void TheAntlerLightScaresEnemiesSwitchesASmartTriggerAndDrainsEnergyUntilReleased()
	{
		Host.Reset();
		GameObject player = Player(20);
		// The light is a disabled trigger sphere under antlers; casting with shift held switches
		// it on.
		GameObject light = Scene.Child(Scene.Child(player, "antlers"), "light", typeof(SphereCollider), typeof(AudioSource), typeof(antlerLight));
		light.GetComponent<SphereCollider>().isTrigger = true;
		light.GetComponent<SphereCollider>().enabled = false;
		light.GetComponent<antlerLight>().lightParticles = Scene.Make("lightParticles", typeof(ParticleSystem));
		GameObject flare = Scene.Child(light, "flare", typeof(Renderer), typeof(flareFader));
		GameObject door = Scene.Make("door");
		door.SetActive(false);
		GameObject sw = Scene.Make("SmartTrigger", typeof(Collider), typeof(smartTrigger));
		sw.GetComponent<smartTrigger>().target = door;
		// A smart trigger behind the player at x -3; its door starts off and is switched on by the
		// light.
		sw.transform.position = new Vector3(-3, 1.5f, 0);
		Heard enemy = Target("Enemy", 3);
		Host.Frame();
		Input.SetKey("left shift", true);
		Cast(player, 106);
		Host.Run(2.5f);
		Assert.True(flare.GetComponent<Renderer>().enabled);
		Assert.True(door.activeSelf);
		Assert.Contains("scaredAway", enemy.got);
		// The filter keeps updates that start with "updateEnergy 1", which drops the opening 20:
		// the drain goes 2 per step, 18, 16, 14, 12, within 2.5 s.
		Assert.Equal(new[] { "updateEnergy 18", "updateEnergy 16", "updateEnergy 14", "updateEnergy 12" }, Bars().FindAll(s => s.StartsWith("updateEnergy 1")).ToArray());
		// Letting go of shift turns the light's collider and the flare off within 2 s.
		Input.SetKey("left shift", false);
		Host.Run(2f);
		Assert.False(light.GetComponent<SphereCollider>().enabled);
		Assert.False(flare.GetComponent<Renderer>().enabled);
		Scene.NoErrors();
	}

	[Fact]
	public void AVineGrowsAPlatformUnderThePlayer()
	{
		Host.Reset();
		GameObject vine = Scene.Prefab("vine", typeof(vineSpawner));
		vine.GetComponent<vineSpawner>().vine = Scene.Prefab("vinePiece");
		vine.GetComponent<vineSpawner>().platform = Scene.Prefab("vineplatform", typeof(Collider));
		GameObject player = Player(20, null, null, null, null, null, null, vine);
		Cast(player, 107);
		// After 5.2 s the platform stands above y 5; the vine cost 3 (20 to 17).
		Host.Run(5.2f);
		Assert.True(GameObject.Find("vineplatform(Clone)").transform.position.y > 5f);
		Assert.Contains("updateEnergy 17", Bars());
		Scene.NoErrors();
	}

	[Fact]
	public void TeleportPutsThePlayerOnTheGroundAheadAndRedoesItOffSpikes()
	{
		Host.Reset();
		GameObject player = Player(20);
		GameObject tele = Scene.Child(player, "teleport", typeof(teleportRaycast));
		tele.GetComponent<teleportRaycast>().teleportParticle = Scene.Prefab("teleParticle");
		// Teleport is a child of the player placed straight into slot 7 (id 108).
		player.GetComponent<playerPowers>().powers[7] = tele;
		GameObject spikes = Scene.Make("spikes", typeof(Collider));
		spikes.tag = "spikes";
		// Spikes at x 10 lie ahead; one frame after the cast the player stands at (23, 2, 0), and
		// the teleport cost 4 (20 to 16).
		spikes.transform.position = new Vector3(10, 1, 0);
		Host.Frame();
		Cast(player, 108);
		Host.Frame();
		Assert.Equal(new Vector3(23, 2f, 0), player.transform.position);
		Assert.NotNull(GameObject.Find("Player/teleParticle(Clone)"));
		Assert.Contains("updateEnergy 16", Bars());
		Scene.NoErrors();
	}

	[Fact]
	public void DivineHealHealsThePlayerAndFriendsAndTameTamesAnimals()
	{
		Host.Reset();
		GameObject heal = Trigger("heal", new Vector3(6, 6, 6), typeof(divineHeal));
		GameObject tame = Trigger("tame", new Vector3(6, 6, 6), typeof(tameAnimal));
		// Heal in slot 8 (id 109) and tame in slot 9 (id 110), with 30 energy.
		GameObject player = Player(30, null, null, null, null, null, null, null, null, heal, tame);
		Heard friend = Target("Friendly", 2);
		Cast(player, 109);
		Host.Run(0.6f);
		Cast(player, 110);
		Host.Run(0.6f);
		// The friend 2 units away is healed and then tamed; the player's health goes from 5 to 10,
		// and the two spells together take 30 down to 13.
		Assert.Equal(new[] { "gotHealed", "gotTamed" }, friend.got.ToArray());
		Assert.Contains("updateHealth 10", Bars());
		Assert.Contains("updateEnergy 13", Bars());
		Scene.NoErrors();
	}

	[Fact]
	public void ASummonBringsItsAnimalAfterAMoment()
	{
		Host.Reset();
		GameObject summon = Scene.Make("summon", typeof(spawnAnimal));
		summon.GetComponent<spawnAnimal>().animal = Scene.Prefab("Fox");
		summon.transform.position = new Vector3(4, 2, 0);
		// No Fox yet after 0.5 s; by 0.7 s one stands at the summon's position.
		Host.Run(0.5f);
		Assert.Null(GameObject.Find("Fox(Clone)"));
		Host.Run(0.2f);
		Assert.Equal(summon.transform.position, GameObject.Find("Fox(Clone)").transform.position);
		Scene.NoErrors();
	}
}
