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
		buffs.icons = new GUITexture[8];
		buffs.textures = new Texture[9];
		for (int i = 0; i < 8; i++) buffs.icons[i] = Scene.Child(buffs.gameObject, "buff" + i, typeof(GUITexture)).GetComponent<GUITexture>();
		for (int i = 0; i < 9; i++) buffs.textures[i] = new Texture { name = "buff" + i };
		playerPowers pp = player.GetComponent<playerPowers>();
		for (int i = 0; i < items.Length; i++) pp.items[i] = items[i];
		Host.Frame();
		return player;
	}

	static GameObject[] Items(params object[] idAndName)
	{
		GameObject[] items = new GameObject[19];
		for (int i = 0; i < idAndName.Length; i += 2) items[(int)idAndName[i] - 1] = PowersTests.Prefab((string)idAndName[i + 1]);
		return items;
	}

	/// Picks up the items, drags them from the first inventory slot to a bar slot, selects it and uses it.
	static void Use(int slot, int id, int amount)
	{
		GameObject gui = GameObject.Find("GUI");
		for (int i = 0; i < amount; i++) gui.BroadcastMessage("checkForExisting", id);
		gui.BroadcastMessage("selectedItem", "slot1");
		gui.BroadcastMessage("setAssign", "assign" + slot);
		Input.SetKey(slot.ToString(), true);
		Host.Frame();
		Input.SetKey(slot.ToString(), false);
		Inventory.Press("key1power");
	}

	static GUITexture Icon(int i) { return GameObject.Find("GUI/Buffs/buff" + i).GetComponent<GUITexture>(); }

	[Fact]
	public void UsingAnItemFromTheBarAppliesItsEffectAndLeavesOneFewer()
	{
		Host.Reset();
		GameObject player = Player();
		player.GetComponent<playerPowers>().turnipSound = new AudioClip();
		Use(1, 5, 2);
		Assert.Equal(1, Inventory.Amount("assign1"));
		Assert.Equal("buff3", Icon(0).texture.name);
		Assert.True(Icon(0).enabled);
		Use(2, 19, 1);
		Assert.Equal(0, Inventory.Id("assign2"));
		Assert.Contains(player.GetComponent<playerPowers>().turnipSound, player.GetComponent<AudioSource>().oneShots);
		Assert.Contains("updateHunger 10", GameObject.Find("GUI/Bars").GetComponent<Probe>().got);
		Scene.NoErrors();
	}

	[Fact]
	public void PlacedItemsAppearAtThePlayerAndTheThirdFalconEarnsFalconer()
	{
		Host.Reset();
		GameObject player = Player(Items(8, "beehive", 9, "plant", 12, "falcon", 13, "tortoise", 16, "skull"));
		Use(1, 9, 1);
		Use(2, 8, 1);
		Use(3, 13, 1);
		Use(4, 12, 3);
		Inventory.Press("key1power");
		Inventory.Press("key1power");
		Use(5, 16, 1);
		Assert.Equal(0f, GameObject.Find("plant(Clone)").transform.position.x);
		Assert.Equal(4f, GameObject.Find("beehive(Clone)").transform.position.x);
		Assert.Equal(3, System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "falcon(Clone)").Length);
		Assert.NotNull(GameObject.Find("tortoise(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("falconer"));
		Assert.Equal(3, PlayerPrefs.GetInt("falconNumber1"));
		Assert.Equal(1, PlayerPrefs.GetInt("lifeEssence1"));
		Assert.NotNull(GameObject.Find("skull(Clone)"));
		for (int i = 1; i <= 4; i++) Assert.Equal(0, Inventory.Id("assign" + i));
		Scene.NoErrors();
	}

	[Fact]
	public void BuffIconsShowFlashAndExpireAndThreeAtOnceEarnJackOfAllTrades()
	{
		Host.Reset();
		Player();
		GameObject gui = GameObject.Find("GUI");
		gui.BroadcastMessage("addBuff", 3);
		gui.BroadcastMessage("addBuff", 2);
		Assert.Equal(0, PlayerPrefs.GetInt("jackOfAllTrades"));
		gui.BroadcastMessage("addBuff", 3);
		Assert.Null(Icon(2).texture);
		gui.BroadcastMessage("addBuff", 7);
		Assert.Equal(1, PlayerPrefs.GetInt("jackOfAllTrades"));
		Host.Run(17.5f);
		bool seenOff = false;
		for (int i = 0; i < 60; i++) { Host.Frame(); seenOff |= !Icon(0).enabled; }
		Assert.True(seenOff);
		Host.Run(2f);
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
		plant.transform.position = new Vector3(0, 1.5f, 0);
		Host.Run(0.1f);
		Inventory.Press("key1down");
		Assert.True(plant == null);
		Assert.Equal(1, PlayerPrefs.GetInt("mushroomCount1"));
		Assert.Equal(1, PlayerPrefs.GetInt("foodAchieve1"));
		Assert.Contains("updateHunger 2", GameObject.Find("GUI/Bars").GetComponent<Probe>().got);
		Scene.NoErrors();
	}
}
