/*
 * Exercises bar items, buffs, food and the tortoise by building a scripted player scene and
 * driving it through broadcast GUI messages and simulated input. Player builds on
 * PowersTests.Player, adds the inventory, wires eight buff icons and copies the given item prefabs
 * into playerPowers.items. Items builds that prefab array by id, and Use moves a stack from the
 * first inventory slot onto a bar slot and fires it. Deer adds playerControls, its particles and a
 * pad, and then waits until the player responds. Each test starts from Host.Reset and checks the
 * resulting PlayerPrefs, spawned clones, messages heard and velocities.
 */
using UnityEngine;
using Xunit;

/// Items used from the bar, buffs and food, through playerPowers, the inventory and buffManager.
public class ItemsTests
{
	/// The grounded player with the inventory, the bar and the buff icons under "GUI".
	static GameObject Player(params GameObject[] items)
	{
		GameObject player = PowersTests.Player(20);
		GameObject gui = GameObject.Find("GUI");
		Inventory.Manager(gui);
		buffManager buffs = Scene.Child(gui, "Buffs", typeof(buffManager)).GetComponent<buffManager>();
		// Exactly eight icons named buff0 to buff7 are made, so Icon can find them by the path
		// GUI/Buffs/buffN.
		buffs.icons = new GUITexture[8];
		for (int i = 0; i < 8; i++) buffs.icons[i] = Scene.Child(buffs.gameObject, "buff" + i, typeof(GUITexture)).GetComponent<GUITexture>();
		// The assertions compare icon texture names such as buff3 against this set of nine
		// textures.
		buffs.textures = Scene.Textures(9, "buff");
		playerPowers pp = player.GetComponent<playerPowers>();
		// Index i holds the item whose id is i + 1, matching the layout that Items produces;
		// unassigned entries keep whatever playerPowers already had.
		for (int i = 0; i < items.Length; i++) pp.items[i] = items[i];
		// One frame lets the new components run before the test starts sending messages.
		Host.Frame();
		return player;
	}

	static GameObject[] Items(params object[] idAndName)
	{
		// There are 19 slots, one for each item id from 1 to 19; ids that are not listed stay
		// null.
		GameObject[] items = new GameObject[19];
		// The arguments alternate id and prefab name, and id n goes to index n - 1, so Items(8,
		// "beehive") puts the beehive prefab in items[7].
		for (int i = 0; i < idAndName.Length; i += 2) items[(int)idAndName[i] - 1] = Scene.Prefab((string)idAndName[i + 1]);
		return items;
	}

	/// Picks up the items, drags them from the first inventory slot to a bar slot, selects it and uses it.
	static void Use(int slot, int id, int amount)
	{
		GameObject gui = GameObject.Find("GUI");
		// Each call adds one unit, so an amount of 2 stacks two of that id in the first inventory
		// slot.
		for (int i = 0; i < amount; i++) gui.BroadcastMessage("checkForExisting", id);
		gui.BroadcastMessage("selectedItem", "slot1");
		// Assigns the selected slot1 stack to bar slot "assign" + slot, which Inventory.Amount and
		// Inventory.Id read back.
		gui.BroadcastMessage("setAssign", "assign" + slot);
		// The number key is held for exactly one frame and then released, which selects that bar
		// slot before the power key uses it.
		Input.SetKey(slot.ToString(), true);
		Host.Frame();
		Input.SetKey(slot.ToString(), false);
		Scene.Press("key1power");
	}

	static GUITexture Icon(int i) { return GameObject.Find("GUI/Buffs/buff" + i).GetComponent<GUITexture>(); }

	/// The player that also moves by playerControls with a pad, with its effect particles, once it has control.
	static playerControls Deer()
	{
		// The hunger value is set before the player is built so that it is already there when the
		// scene starts.
		PlayerPrefs.SetFloat("hunger1", 10);
		GameObject player = Player();
		player.AddComponent<Heard>();
		Scene.Child(GameObject.Find("GUI"), "joystickinner");
		Scene.Child(GameObject.Find("GUI"), "joystickouter");
		playerControls pc = player.AddComponent<playerControls>();
		pc.featherParticle = Scene.Child(player, "feather", typeof(ParticleSystem));
		pc.lotusParticle = Scene.Child(player, "lotus", typeof(ParticleSystem));
		pc.coffeeParticle = Scene.Child(player, "coffee", typeof(ParticleSystem));
		pc.dust = Scene.Prefab("dust");
		pc.iceSound = Scene.Child(player, "ice", typeof(AudioSource));
		Input.SetJoystickNames(new[] { "pad" });
		// Running 4.3 seconds lets the player gain control before the test starts moving it.
		Host.Run(4.3f);
		return pc;
	}

	[Fact]
	public void UsingAnItemFromTheBarAppliesItsEffectAndLeavesOneFewer()
	{
		Host.Reset();
		GameObject player = Player();
		player.GetComponent<playerPowers>().turnipSound = new AudioClip();
		// Two units go onto bar slot 1 and one is used, so the slot holds 1 and the first buff
		// icon shows buff3.
		Use(1, 5, 2);
		Assert.Equal(1, Inventory.Amount("assign1"));
		Assert.Equal("buff3", Icon(0).texture.name);
		Assert.True(Icon(0).enabled);
		// A single unit of id 19 empties its slot, plays the turnip sound and updates hunger by
		// 10.
		Use(2, 19, 1);
		Assert.Equal(0, Inventory.Id("assign2"));
		Assert.Contains(player.GetComponent<playerPowers>().turnipSound, player.GetComponent<AudioSource>().oneShots);
		Assert.Contains("updateHunger 10", GameObject.Find("GUI/Bars").GetComponent<Heard>().got);
		Scene.NoErrors();
	}

	[Fact]
	public void PlacedItemsAppearAtThePlayerAndTheThirdFalconEarnsFalconer()
	{
		Host.Reset();
		// The ids match the prefab names listed here, so each Use below places the clone of the
		// named prefab.
		GameObject player = Player(Items(8, "beehive", 9, "plant", 12, "falcon", 13, "tortoise", 16, "skull"));
		Use(1, 9, 1);
		Use(2, 8, 1);
		Use(3, 13, 1);
		// Three falcons are stacked but Use fires only one, so the two extra presses below use the
		// rest.
		Use(4, 12, 3);
		Scene.Press("key1power");
		Scene.Press("key1power");
		Use(5, 16, 1);
		// The plant lands at x 0 and the beehive at x 4, which shows placement follows the
		// player's position at the moment each item is used.
		Assert.Equal(0f, GameObject.Find("plant(Clone)").transform.position.x);
		Assert.Equal(4f, GameObject.Find("beehive(Clone)").transform.position.x);
		Assert.Equal(3, Scene.CountNamed("falcon(Clone)"));
		Assert.NotNull(GameObject.Find("tortoise(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("falconer"));
		Assert.Equal(3, PlayerPrefs.GetInt("falconNumber1"));
		Assert.Equal(1, PlayerPrefs.GetInt("lifeEssence1"));
		Assert.NotNull(GameObject.Find("skull(Clone)"));
		// Every bar slot whose stack was used up reads id 0; slot 5 is not checked here.
		for (int i = 1; i <= 4; i++) Assert.Equal(0, Inventory.Id("assign" + i));
		Scene.NoErrors();
	}

	[Fact]
	public void BuffIconsShowFlashAndExpireAndThreeAtOnceEarnJackOfAllTrades()
	{
		Host.Reset();
		Player();
		GameObject gui = GameObject.Find("GUI");
		// Ids 3 and 2 make two distinct buffs, which is not yet enough for the achievement.
		gui.BroadcastMessage("addBuff", 3);
		gui.BroadcastMessage("addBuff", 2);
		Assert.Equal(0, PlayerPrefs.GetInt("jackOfAllTrades"));
		// Adding id 3 a second time must not fill the third icon, so a duplicate buff takes no new
		// slot.
		gui.BroadcastMessage("addBuff", 3);
		Assert.Null(Icon(2).texture);
		// The third distinct buff unlocks jackOfAllTrades.
		gui.BroadcastMessage("addBuff", 7);
		Assert.Equal(1, PlayerPrefs.GetInt("jackOfAllTrades"));
		Host.Run(17.5f);
		bool seenOff = false;
		// After 17.5 seconds icon 0 blinks, so at least one of these 60 frames must show it
		// disabled.
		for (int i = 0; i < 60; i++) { Host.Frame(); seenOff |= !Icon(0).enabled; }
		Assert.True(seenOff);
		Host.Run(2f);
		// After 19.5 seconds in total one buff has expired, the remaining icons now show buff0 and
		// buff2, and icon 2 has been cleared.
		Assert.Equal(new[] { "buff0", "buff2" }, new[] { Icon(0).texture.name, Icon(1).texture.name });
		Assert.Null(Icon(2).texture);
		Scene.NoErrors();
	}

	[Fact]
	public void EatingAPlantFeedsThePlayerAndCountsMushrooms()
	{
		Host.Reset();
		GameObject player = Player();
		GameObject gui = GameObject.Find("GUI");
		Scene.Child(gui, "joystickinner");
		Scene.Child(gui, "joystickouter");
		GameObject plant = Scene.Make("mushroom", typeof(Collider), typeof(food));
		plant.GetComponent<Collider>().isTrigger = true;
		plant.GetComponent<food>().healthAmount = 2;
		// At y 1.5 the trigger overlaps the grounded player, so the down press eats it.
		plant.transform.position = new Vector3(0, 1.5f, 0);
		Host.Run(0.1f);
		Scene.Press("key1down");
		// The check uses == rather than Assert.Null because a destroyed UnityEngine.Object
		// compares equal to null through its overloaded operator, while the reference itself is
		// still non-null.
		Assert.True(plant == null);
		Assert.Equal(1, PlayerPrefs.GetInt("mushroomCount1"));
		Assert.Equal(1, PlayerPrefs.GetInt("foodAchieve1"));
		// The hunger update carries the food's healthAmount of 2.
		Assert.Contains("updateHunger 2", GameObject.Find("GUI/Bars").GetComponent<Heard>().got);
		Scene.NoErrors();
	}

	[Fact]
	public void LuckCoffeeFeatherAndLotusLastTheirTimeThenEnd()
	{
		Host.Reset();
		playerControls pc = Deer();
		CharacterController c = pc.GetComponent<CharacterController>();
		Use(1, 2, 1);
		Use(2, 3, 1);
		Use(3, 4, 1);
		Use(4, 6, 1);
		// Using the item with id 2 sets luck1 to 3.
		Assert.Equal(3, PlayerPrefs.GetInt("luck1"));
		Input.SetAxis("p1horizontal", 1);
		Host.Run(0.5f);
		// With the boosts active, full right input gives 16.5 units per second, which is 1.5 times
		// the 11 measured after they end.
		Assert.Equal(16.5f, c.velocity.x, 1);
		Input.SetAxis("p1horizontal", 0);
		// Lifting the player 30 units leaves it in the air, where the fall is capped at -4 units
		// per second while the effect lasts.
		pc.transform.position += new Vector3(0, 30, 0);
		Host.Run(1f);
		Assert.Equal(-4f, c.velocity.y, 1);
		Assert.True(Scene.Playing(pc.featherParticle) && Scene.Playing(pc.lotusParticle) && Scene.Playing(pc.coffeeParticle));
		Host.Run(30f);
		// After 30 more seconds every effect has ended: luck is back to 0 and all three particle
		// systems have stopped.
		Assert.Equal(0, PlayerPrefs.GetInt("luck1"));
		Assert.False(Scene.Playing(pc.featherParticle) || Scene.Playing(pc.lotusParticle) || Scene.Playing(pc.coffeeParticle));
		Input.SetAxis("p1horizontal", 1);
		Host.Run(0.5f);
		Assert.Equal(11f, c.velocity.x, 1);
		Scene.NoErrors();
	}

	[Fact]
	public void WingsGiveAJumpInTheAirAndTheMoonflowerWearsOffAfterAMinute()
	{
		Host.Reset();
		playerControls pc = Deer();
		Use(1, 14, 1);
		Use(2, 17, 1);
		Scene.Press("key1jump");
		Host.Run(0.3f);
		// After 0.3 seconds the first jump is already falling, and a second press in mid-air gives
		// the player upward velocity again.
		Assert.True(pc.GetComponent<CharacterController>().velocity.y < 0);
		Scene.Press("key1jump");
		Assert.True(pc.GetComponent<CharacterController>().velocity.y > 0);
		Assert.DoesNotContain("removeMoonflower", Inventory.PlayerGot());
		// The moonflower is removed only after a full minute has passed.
		Host.Run(60f);
		Assert.Contains("removeMoonflower", Inventory.PlayerGot());
		Scene.NoErrors();
	}

	[Fact]
	public void VenomHitsHarderWitchHazelSparesHealthAndPineconeBlocksSomeHits()
	{
		Host.Reset();
		// A fixed seed makes the chance-based blocks below repeat the same way on every run.
		Random.InitState(1);
		playerControls pc = Deer();
		Heard enemy = PowersTests.Target("Enemy", 3);
		Use(1, 18, 1);
		Use(2, 11, 1);
		Use(3, 7, 1);
		Input.SetAxis("p1horizontal", 1);
		Host.Frame();
		Scene.Press("key1skill");
		Input.SetAxis("p1horizontal", 0);
		Host.Run(0.5f);
		// Once the item with id 18 is in use, the skill hits the enemy for 8.
		Assert.Equal("gotHit 8", enemy.got[0]);
		playerHealth health = pc.GetComponent<playerHealth>();
		int before = health.health;
		// A 4-point hit leaves health unchanged while the item with id 11 is active.
		pc.SendMessage("OnDamage", 4);
		Assert.Equal(before, health.health);
		Host.Run(20.5f);
		int taken = 0;
		// Eight 1-point hits spaced 0.15 seconds apart; a total between 1 and 7 means some hits
		// were blocked but not all.
		for (int i = 0; i < 8; i++) { before = health.health; pc.SendMessage("OnDamage", 1); taken += before - health.health; Host.Run(0.15f); }
		Assert.InRange(taken, 1, 7);
		Scene.NoErrors();
	}

	[Fact]
	public void PlacedPlantsGrowOnlyOverGroundAndTheSkunkCabbageScaresEnemies()
	{
		Host.Reset();
		GameObject[] items = Items(9, "cabbage", 10, "pinkPlant", 15, "toadstool");
		// items[8] is the id 9 cabbage, items[9] the id 10 plant and items[14] the id 15
		// toadstool, following the index rule in Items.
		items[8].AddComponent<skunkcabbage>();
		items[8].AddComponent<Collider>().isTrigger = true;
		items[9].AddComponent<growingPlant>().platform = Scene.Prefab("platform");
		items[14].AddComponent<growingToadstool>();
		Player(items);
		GameObject rock = Scene.Make("rock", typeof(Collider));
		// The rock under the player is the only ground below, so the first plant has something to
		// grow on.
		rock.transform.position = new Vector3(0, -10, 0);
		Use(1, 10, 1);
		Use(2, 15, 1);
		Use(3, 9, 1);
		Heard enemy = PowersTests.Target("Enemy", 0);
		Host.Run(5f);
		// With the rock gone, the second plant has no ground to grow on, so the count below stays
		// at 1.
		Object.Destroy(rock);
		Use(1, 10, 1);
		Host.Frame();
		Assert.Equal(1, Scene.CountNamed("pinkPlant(Clone)"));
		GameObject plant = GameObject.Find("pinkPlant(Clone)");
		Assert.Equal(new Vector3(2, 2, 2), plant.transform.localScale);
		// A plant at y -1.25 with its platform at y -0.25 means the platform sits one unit above
		// it, both at scale 2.
		Assert.Equal(-1.25f, plant.transform.position.y, 2);
		Assert.Equal(-0.25f, GameObject.Find("platform(Clone)").transform.position.y, 2);
		Assert.Equal(new Vector3(2, 2, 2), GameObject.Find("toadstool(Clone)").transform.localScale);
		Assert.Contains("scaredAway", enemy.got);
		Scene.NoErrors();
	}

	[Fact]
	public void TheTortoiseBitesEnemiesAndCarriesARider()
	{
		Host.Reset();
		GameObject tortoise = Scene.Make("tortoise", typeof(Collider), typeof(turtlePlatform), typeof(Heard));
		tortoise.GetComponent<Collider>().isTrigger = true;
		GameObject shell = Scene.Child(tortoise, "shell", typeof(Collider));
		tortoise.GetComponent<turtlePlatform>().platform = shell;
		GameObject mouth = Scene.Child(tortoise, "mouth", typeof(Collider), typeof(AudioSource), typeof(turtleBite));
		mouth.GetComponent<Collider>().isTrigger = true;
		// The mouth sits 1.5 units ahead of the tortoise, so moving the tortoise to x 6 puts it at
		// x 7.5.
		mouth.transform.localPosition = new Vector3(1.5f, 0, 0);
		mouth.GetComponent<turtleBite>().bloodAnimation = Scene.Prefab("blood");
		Heard enemy = PowersTests.Target("Enemy", 8.4f, 0);
		GameObject rider = Scene.Player(new Vector3(0, 5, 0), typeof(Collider));
		Host.Frame();
		tortoise.transform.position = new Vector3(6, 0, 0);
		Host.Run(0.1f);
		// The enemy hears the hit first and then the bite, in that order.
		Assert.Equal(new[] { "enemyHit 1", "turtleBite" }, enemy.got.ToArray());
		Assert.Equal(7.2f, GameObject.Find("blood(Clone)").transform.position.x, 3);
		Assert.Equal(tortoise.transform.position, shell.transform.position);
		rider.transform.parent = shell.transform;
		rider.transform.position = tortoise.transform.position;
		Host.Run(0.1f);
		rider.transform.parent = null;
		rider.transform.position = new Vector3(0, 5, 0);
		Host.Run(0.1f);
		// The rider is moved back without being parented, and no third message is expected after
		// gotRide and lostRide.
		rider.transform.position = tortoise.transform.position;
		Host.Run(0.1f);
		Assert.Equal(new[] { "gotRide Player", "lostRide" }, tortoise.GetComponent<Heard>().got.ToArray());
		Scene.NoErrors();
	}
}
