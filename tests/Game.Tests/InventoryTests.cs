/*
 * Tests of the inventory, the item bar and pickups against a GUI laid out like the main level. The
 * static Inventory class builds that layout: fifteen inventory slots, six assign slots, one skill
 * hotspot, and the item bar with its button. It drives the mouse onto hotspots by converting their
 * viewport positions to pixels. It also reads or writes a slot's item id and amount directly in
 * PlayerPrefs, under keys that end in the save number. Tests seed slots with Hold and run a frame
 * so the scripts pick them up. They then drag, click or press buttons and check PlayerPrefs, GUI
 * textures and texts, and the messages recorded by the player's Heard component.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// The inventory, its mouse hotspots and the item bar, laid out as the main level holds them.
public static class Inventory
{
	/// <summary>
	/// This is the save slot used by every test. Layout writes it to saveNum and the key helpers
	/// below append it, so slot1's id lives under "slot1Id1".
	/// </summary>
	public const int Save = 1;

	/// <summary>
	/// saveNum is written first so the keys the scripts build match Save. The player gets a
	/// Collider and Heard so it can touch pickups and record the messages it is sent.
	/// </summary>
	public static inventoryManager Layout()
	{
		PlayerPrefs.SetInt("saveNum", Save);
		inventoryManager m = Manager(Scene.Make("GUI"));
		Scene.Player(Vector3.zero, typeof(Collider), typeof(Heard));
		return m;
	}

	public static inventoryManager Manager(GameObject gui)
	{
		GameObject inv = Scene.Child(gui, "Inventory", typeof(inventoryManager));
		inventoryManager m = inv.GetComponent<inventoryManager>();
		// Inventory slots are spaced 0.05 apart along y = 0.5, so slot1 is at x = 0 and slot15 at
		// x = 0.7. The assign slots below are 0.1 apart at y = 0.3.
		m.slots = new GUITexture[15];
		for (int i = 0; i < 15; i++) m.slots[i] = Spot(inv, "slot" + (i + 1), 0.05f * i, 0.5f, typeof(itemSelect));
		m.assignSlots = new GUITexture[6];
		for (int i = 0; i < 6; i++) m.assignSlots[i] = Spot(inv, "assign" + (i + 1), 0.1f * i, 0.3f, typeof(assign), typeof(inventoryMouse));
		m.skills = new[] { Spot(inv, "jumpPower", 0.5f, 0.8f, typeof(infoSkill)) };
		// There are 19 item textures and 10 power textures. The tests expect item id 2 to show
		// itemTextures[1] and power id 101 to show powerTextures[0].
		m.itemTextures = Scene.Textures(19, "icon");
		m.powerTextures = Scene.Textures(10, "icon");
		m.itemNames = new string[19];
		// Only the entries the tests read are filled in: item index 1 is "luck" with its info
		// text, power index 0 is the fireball, and the one skill is the high jump.
		m.itemNames[1] = "luck";
		m.itemInfo = new string[19];
		m.itemInfo[1] = "four leaf clover";
		m.powerInfo = new string[10];
		m.powerInfo[0] = "fireball";
		m.skillInfo = new[] { "high jump" };
		m.infoText = Scene.Child(inv, "info", typeof(GUIText)).GetComponent<GUIText>();
		m.menuButton = Spot(gui, "menuButton", 0.02f, 0.92f);
		Bar(gui);
		return m;
	}

	/// The item bar with its six slots and its button.
	static GameObject Bar(GameObject gui)
	{
		// The bar and its button sit directly under the GUI object, not under the Inventory, which
		// matches the "GUI/ItemBar" paths the tests look up.
		GameObject bar = Scene.Child(gui, "ItemBar");
		GameObject button = Scene.Child(gui, "itemBarButton", typeof(GUITexture), typeof(itemBarButton));
		button.GetComponent<itemBarButton>().itemBar = bar;
		button.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, 20, 20);
		gameplaySelector s = bar.AddComponent<gameplaySelector>();
		s.selector = Scene.Child(bar, "selector", typeof(GUITexture)).GetComponent<GUITexture>();
		s.mobilePowerButton = Scene.Child(bar, "power-mobile", typeof(GUITexture)).GetComponent<GUITexture>();
		s.itemBarButton = button;
		s.slots = new GUITexture[6];
		s.amounts = new GUIText[6];
		for (int i = 0; i < 6; i++)
		{
			// Bar slots run from x = 0.3 to 0.55 in steps of 0.05 along the bottom, and each has
			// its own amount text.
			s.slots[i] = Spot(bar, "slot" + (i + 1), 0.3f + 0.05f * i, 0.05f, typeof(itemBarMouse));
			s.amounts[i] = Scene.Child(bar, "amount" + (i + 1), typeof(GUIText)).GetComponent<GUIText>();
		}
		return bar;
	}

	/// <summary>
	/// Each hotspot is a child with a GUITexture plus any extra scripts. It is placed by viewport
	/// fraction with z = 1, and it gets a 20 by 20 pixel inset that Point aims at.
	/// </summary>
	public static GUITexture Spot(GameObject parent, string name, float x, float y, params System.Type[] scripts)
	{
		GameObject go = Scene.Child(parent, name, typeof(GUITexture));
		foreach (System.Type t in scripts) go.AddComponent(t);
		go.transform.position = new Vector3(x, y, 1f);
		GUITexture tex = go.GetComponent<GUITexture>();
		tex.pixelInset = new Rect(0, 0, 20, 20);
		return tex;
	}

	public static void Point(string path)
	{
		Vector3 p = GameObject.Find(path).transform.position;
		// Viewport fractions are scaled to pixels, and 10 is added to hit the middle of the
		// 20-pixel inset; for example, slot3 at x = 0.1 on an 800-wide screen lands at 90. The
		// frame lets hover code see the new position.
		Input.SetMouse(new Vector3(p.x * Screen.width + 10, p.y * Screen.height + 10, 0));
		Host.Frame();
	}

	public static void Drag(string from, string to)
	{
		// Each step gets its own frame, so the scripts see a press over the source and later a
		// release over the target.
		Point(from);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Point(to);
		Input.SetMouseButton(0, false);
		Host.Frame();
	}

	public static void Click(string path)
	{
		Point(path);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
	}

	/// <summary>
	/// Keys are the slot name, then "Id" or "Amount", then the save number, as in "assign3Id1". An
	/// unset key reads as 0, which the tests treat as an empty slot.
	/// </summary>
	public static int Id(string slot) { return PlayerPrefs.GetInt(slot + "Id" + Save); }
	public static int Amount(string slot) { return PlayerPrefs.GetInt(slot + "Amount" + Save); }
	public static void Hold(string slot, int id, int amount)
	{
		PlayerPrefs.SetInt(slot + "Id" + Save, id);
		PlayerPrefs.SetInt(slot + "Amount" + Save, amount);
	}

	/// How many untagged objects of that name are in the scene.

	public static List<string> PlayerGot() { return GameObject.Find("Player").GetComponent<Heard>().got; }
}

public class InventoryTests
{
	/// <summary>
	/// Builds a floor, a camera, and an item tagged "pickup" on a trigger collider, carrying the
	/// given script. Only itemPickup and matchesPickup are handled, and any other type makes the
	/// cast in the else branch throw.
	/// </summary>
	static GameObject Pickup(System.Type script, Vector3 at)
	{
		Scene.Box("floor", Vector3.zero, new Vector3(100, 1, 10));
		GameObject cam = Scene.GameplayCamera(typeof(Camera));
		cam.transform.position = new Vector3(0, 0, -10);
		GameObject item = Scene.Make("itemClover", typeof(CharacterController));
		item.AddComponent<Collider>().isTrigger = true;
		item.tag = "pickup";
		item.transform.position = at;
		Component c = item.AddComponent(script);
		GameObject icon = Scene.Prefab("addItem", typeof(GUITexture), typeof(addItemGUI));
		GameObject particle = Scene.Prefab("take");
		// The plain item pickup is given id 2, which is why the first test finds 2 in slot1.
		if (c is itemPickup) { ((itemPickup)c).guiAnimation = icon; ((itemPickup)c).takeParticle = particle; ((itemPickup)c).itemId = 2; }
		else { ((matchesPickup)c).guiAnimation = icon; ((matchesPickup)c).takeParticle = particle; }
		return item;
	}

	static void WalkInto(GameObject item)
	{
		// 1.5 seconds pass before the player is moved onto the item's position, followed by 0.1
		// seconds for the trigger to act.
		Host.Run(1.5f);
		GameObject.Find("Player").transform.position = item.transform.position;
		Host.Run(0.1f);
	}

	[Fact]
	public void PickingUpAnItemKeepsItAndItCanBeAssignedToTheBarAndUsed()
	{
		Host.Reset();
		// A fixed seed keeps any random values the scripts draw the same from run to run.
		Random.InitState(3);
		inventoryManager inv = Inventory.Layout();
		// The player starts 30 units away so it cannot touch the item before WalkInto moves it.
		GameObject.Find("Player").transform.position = new Vector3(-30, 5, 0);
		GameObject item = Pickup(typeof(itemPickup), new Vector3(0, 2, 0));
		WalkInto(item);
		Assert.True(item == null);
		Assert.Equal(2, Inventory.Id("slot1"));
		Assert.Equal(1, Inventory.Amount("slot1"));
		Assert.Same(inv.itemTextures[1], inv.slots[0].texture);
		Assert.NotNull(GameObject.Find("addItem(Clone)"));

		inv.SendMessage("turnOnInventory");
		// Dragging slot1 onto assign1 moves the item: slot1 drops to 0 and assign1 takes id 2.
		// After that, key1power tells the player to use bar slot 1, which holds id 2.
		Inventory.Drag("GUI/Inventory/slot1", "GUI/Inventory/assign1");
		Assert.Equal(0, Inventory.Id("slot1"));
		Assert.Equal(2, Inventory.Id("assign1"));
		Scene.Press("key1power");
		Assert.Contains("checkAssignType 1,2", Inventory.PlayerGot());
		Scene.NoErrors();
	}

	[Fact]
	public void PickingUpTheMatchesIsSaved()
	{
		Host.Reset();
		Random.InitState(3);
		Inventory.Layout();
		GameObject.Find("Player").transform.position = new Vector3(-30, 5, 0);
		GameObject item = Pickup(typeof(matchesPickup), new Vector3(0, 2, 0));
		WalkInto(item);
		Assert.True(item == null);
		Assert.Equal(1, PlayerPrefs.GetInt("matchesPickup" + Inventory.Save));
		Scene.NoErrors();
	}

	[Fact]
	public void AnItemStacksOnItsSlotAndIsLostWhenTheInventoryIsFull()
	{
		Host.Reset();
		inventoryManager inv = Inventory.Layout();
		Host.Frame();
		Inventory.Hold("slot4", 5, 2);
		// Broadcasting from the GUI object reaches the inventory's scripts. An id that is already
		// held is stacked, so 2 becomes 3, instead of going into the empty slot1.
		inv.gameObject.transform.parent.BroadcastMessage("checkForExisting", 5);
		Assert.Equal(3, Inventory.Amount("slot4"));
		Assert.Equal(0, Inventory.Id("slot1"));
		// With all 15 slots holding other ids (21 to 35), a new id 7 has nowhere to go and must
		// not overwrite any of them.
		for (int i = 1; i <= 15; i++) Inventory.Hold("slot" + i, 20 + i, 1);
		inv.gameObject.transform.parent.BroadcastMessage("checkForExisting", 7);
		for (int i = 1; i <= 15; i++) Assert.NotEqual(7, Inventory.Id("slot" + i));
	}

	[Fact]
	public void DraggingSwapsInventorySlotsAndMovesItemsBetweenBarSlots()
	{
		Host.Reset();
		inventoryManager inv = Inventory.Layout();
		Inventory.Hold("slot1", 3, 2);
		Inventory.Hold("slot2", 4, 1);
		Inventory.Hold("assign2", 5, 4);
		Host.Frame();
		inv.SendMessage("turnOnInventory");
		// Swapping moves amounts along with ids: slot1 (3, 2) and slot2 (4, 1) end up holding ids
		// 4 and 3, and slot2 now holds 2.
		Inventory.Drag("GUI/Inventory/slot1", "GUI/Inventory/slot2");
		Assert.Equal(new[] { 4, 3 }, new[] { Inventory.Id("slot1"), Inventory.Id("slot2") });
		Assert.Equal(2, Inventory.Amount("slot2"));
		// Between bar slots the item moves rather than swaps, and the bar's amount text for slot 5
		// shows the moved amount.
		Inventory.Drag("GUI/Inventory/assign2", "GUI/Inventory/assign5");
		Assert.Equal(0, Inventory.Id("assign2"));
		Assert.Equal(5, Inventory.Id("assign5"));
		Assert.Equal("4", GameObject.Find("GUI/ItemBar/amount5").GetComponent<GUIText>().text);
		Scene.NoErrors();
	}

	[Fact]
	public void ALearnedPowerGoesOnTheBarAndComesOff()
	{
		Host.Reset();
		inventoryManager inv = Inventory.Layout();
		// With darkPowerRank1 at 1, the test expects fire (101) to be accepted on the bar and ice
		// (102) to be refused.
		PlayerPrefs.SetInt("darkPowerRank" + Inventory.Save, 1);
		GameObject fire = Inventory.Spot(inv.gameObject, "fireIcon", 0.8f, 0.6f, typeof(powerSelect)).gameObject;
		fire.GetComponent<powerSelect>().id = 101;
		GameObject ice = Inventory.Spot(inv.gameObject, "iceIcon", 0.85f, 0.6f, typeof(powerSelect)).gameObject;
		ice.GetComponent<powerSelect>().id = 102;
		Inventory.Hold("slot2", 4, 1);
		Host.Frame();
		inv.SendMessage("turnOnInventory");
		Inventory.Point("GUI/Inventory/slot2");
		Input.SetMouseButton(0, true);
		Host.Frame();
		Scene.Click(0.5f, 0.95f); // released over nothing: the pinecone isn't dragged any more
		Inventory.Drag("GUI/Inventory/iceIcon", "GUI/Inventory/assign3");
		Assert.Equal(0, Inventory.Id("assign3"));
		Inventory.Drag("GUI/Inventory/fireIcon", "GUI/Inventory/assign3");
		Assert.Equal(101, Inventory.Id("assign3"));
		// Power id 101 shows powerTextures[0]. Dragging the power onto an inventory slot leaves
		// that slot empty, and clicking the bar slot clears it.
		Assert.Same(inv.powerTextures[0], inv.assignSlots[2].texture);
		Inventory.Drag("GUI/Inventory/assign3", "GUI/Inventory/slot1");
		Assert.Equal(0, Inventory.Id("slot1"));
		Inventory.Click("GUI/Inventory/assign3");
		Assert.Equal(0, Inventory.Id("assign3"));
		Scene.NoErrors();
	}

	[Fact]
	public void HoveringShowsAnItemsOrAPowersOrALearnedSkillsInfo()
	{
		Host.Reset();
		inventoryManager inv = Inventory.Layout();
		Inventory.Hold("slot2", 2, 1);
		// assign1 holds power 101, so hovering it shows powerInfo[0], while slot2 holds item 2 and
		// shows itemInfo[1].
		Inventory.Hold("assign1", 101, 1);
		Host.Frame();
		inv.SendMessage("turnOnInventory");
		Inventory.Point("GUI/Inventory/slot2");
		Assert.Equal("four leaf clover", inv.infoText.text);
		Inventory.Point("GUI/Inventory/assign1");
		Assert.Equal("fireball", inv.infoText.text);
		// The skill hotspot stays hidden until jumpPower1 is set and updateSkills is broadcast.
		Assert.False(inv.skills[0].enabled);
		PlayerPrefs.SetInt("jumpPower" + Inventory.Save, 1);
		GameObject.Find("GUI").BroadcastMessage("updateSkills");
		Assert.True(inv.skills[0].enabled);
		Inventory.Point("GUI/Inventory/jumpPower");
		Assert.Equal("high jump", inv.infoText.text);
		Scene.NoErrors();
	}

	[Fact]
	public void AHeldQuestItemMarksItsKey()
	{
		Host.Reset();
		Inventory.Layout();
		Host.Frame();
		// With nothing held, checkForCommon leaves luck1 at 0. Holding item 2, whose name is
		// "luck", on bar slot 6 sets it to 1.
		GameObject.Find("GUI").BroadcastMessage("checkForCommon", "luck");
		Assert.Equal(0, PlayerPrefs.GetInt("luck" + Inventory.Save));
		Inventory.Hold("assign6", 2, 1);
		GameObject.Find("GUI").BroadcastMessage("checkForCommon", "luck");
		Assert.Equal(1, PlayerPrefs.GetInt("luck" + Inventory.Save));
	}

	[Fact]
	public void TheBarSlotIsSelectedByKeysBumpersAndHovering()
	{
		Host.Reset();
		Inventory.Layout();
		Inventory.Hold("assign2", 4, 1);
		Inventory.Hold("assign4", 7, 1);
		Inventory.Hold("assign5", 3, 1);
		Host.Frame();
		GameObject selector = GameObject.Find("GUI/ItemBar/selector");
		// The number key 2 moves the selector onto bar slot 2.
		Input.SetKey("2", true);
		Host.Frame();
		Assert.Equal(GameObject.Find("GUI/ItemBar/slot2").transform.position.x, selector.transform.position.x);
		// Each use sends "slot,id" to the player. key1power uses slot 2 (id 4); the right bumper
		// then moves to slot 3, which is empty (id 0); hovering slot5 and pressing p1power uses
		// slot 5 (id 3).
		Scene.Press("key1power");
		Scene.Press("p1rightbumper");
		Scene.Press("key1power");
		Inventory.Point("GUI/ItemBar/slot5");
		Scene.Press("p1power");
		Assert.Equal(new[] { "checkAssignType 2,4", "checkAssignType 3,0", "checkAssignType 5,3" }, Inventory.PlayerGot().FindAll(s => s.StartsWith("check")).ToArray());
		// After use, the bar is expected at y = 0.065, the same height the bar button restores.
		Assert.Equal(0.065f, GameObject.Find("GUI/ItemBar").transform.position.y);
		Scene.NoErrors();
	}

	[Fact]
	public void TheBarButtonShowsWhenTheBarHidesAndBringsItBack()
	{
		Host.Reset();
		Inventory.Layout();
		GameObject bar = GameObject.Find("GUI/ItemBar");
		GUITexture button = GameObject.Find("GUI/itemBarButton").GetComponent<GUITexture>();
		Host.Frame();
		// The button is hidden while the bar is up. After 4.5 seconds the bar has slid below the
		// screen and the button shows.
		Assert.False(button.enabled);
		Host.Run(4.5f);
		Assert.True(button.enabled);
		Assert.True(bar.transform.position.y < 0f);
		Inventory.Click("GUI/itemBarButton");
		Assert.False(button.enabled);
		Assert.Equal(0.065f, bar.transform.position.y);
		Scene.NoErrors();
	}

	[Fact]
	public void TheMenuButtonOrTheMarkOpensTheInventoryStoppingTimeAndTheJournalOpensFromIt()
	{
		Host.Reset();
		inventoryManager inv = Inventory.Layout();
		GameObject journal = Scene.Child(GameObject.Find("GUI"), "Journal", typeof(Heard));
		Inventory.Spot(inv.gameObject, "journalButton", 0.9f, 0.9f, typeof(journalButton)).GetComponent<journalButton>().journal = journal;
		Inventory.Spot(journal, "close", 0.95f, 0.9f, typeof(closeJournal));
		Inventory.Hold("slot1", 3, 2);
		Host.Frame();
		Assert.False(inv.slots[0].enabled);
		// p1menu opens the inventory and stops time, and the drag below still works with timeScale
		// at 0.
		Scene.Press("p1menu");
		Assert.True(inv.slots[0].enabled);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("inInventory", Inventory.PlayerGot()[Inventory.PlayerGot().Count - 1]);
		Inventory.Drag("GUI/Inventory/slot1", "GUI/Inventory/assign2");
		Assert.Equal("2", GameObject.Find("GUI/ItemBar/amount2").GetComponent<GUIText>().text);
		// The journal button hides the inventory and turns the journal on, and the journal's close
		// button brings the inventory back.
		Inventory.Click("GUI/Inventory/journalButton");
		Assert.False(inv.slots[0].enabled);
		Assert.Contains("turnOnJournal", journal.GetComponent<Heard>().got);
		Inventory.Click("GUI/Journal/close");
		Assert.True(inv.slots[0].enabled);
		// The menu button toggles the inventory: the first click closes it and restores time, and
		// the second reopens it.
		Inventory.Click("GUI/menuButton");
		Assert.False(inv.slots[0].enabled);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("leftInventory", Inventory.PlayerGot()[Inventory.PlayerGot().Count - 1]);
		Inventory.Click("GUI/menuButton");
		Assert.True(inv.slots[0].enabled);
		Scene.NoErrors();
	}

	[Fact]
	public void TheInventoryStaysShutWhilePausedAndOpensAfterARevive()
	{
		Host.Reset();
		inventoryManager inv = Inventory.Layout();
		pauseManager pause = Scene.Child(GameObject.Find("GUI"), "Pause", typeof(pauseManager)).GetComponent<pauseManager>();
		// All four of the pause manager's textures point at the same darken texture.
		pause.resume = pause.menu = pause.quit = pause.darken = Scene.Child(pause.gameObject, "darken", typeof(GUITexture)).GetComponent<GUITexture>();
		Host.Frame();
		// While the game is paused, p1menu must not open the inventory. p1power then leaves the
		// pause with time back at 1, and after playerDied, p1menu opens the inventory again.
		Scene.Press("p1start");
		Scene.Press("p1menu");
		Assert.False(inv.slots[0].enabled);
		Scene.Press("p1power");
		Assert.Equal(1f, Time.timeScale);
		GameObject.Find("GUI").BroadcastMessage("playerDied");
		Scene.Press("p1menu");
		Assert.True(inv.slots[0].enabled);
		Scene.NoErrors();
	}

	[Fact]
	public void AnItemDraggedOntoTheDropZoneLeavesItsSlotForTheWorld()
	{
		Host.Reset();
		inventoryManager inv = Inventory.Layout();
		// With item 2 dragged onto the drop zone, the test expects slot2 to go from 3 to 2 and one
		// itemClover, the dropper's second prefab, to appear.
		GameObject.Find("Player").AddComponent<itemDropper>().items = new[] { Scene.Prefab("acorn"), Scene.Prefab("itemClover") };
		Inventory.Spot(inv.gameObject, "drop", 0.7f, 0.7f, typeof(multiplayerDrop));
		Inventory.Hold("slot2", 2, 3);
		Host.Frame();
		Scene.Press("p1menu");
		Inventory.Drag("GUI/Inventory/slot2", "GUI/Inventory/drop");
		Assert.Equal(2, Inventory.Amount("slot2"));
		Assert.Equal(1, Scene.CountNamed("itemClover(Clone)"));
		Scene.NoErrors();
	}

	[Fact]
	public void ADroppedItemFliesOutOfItsDropperSpinning()
	{
		Host.Reset();
		Random.InitState(3);
		Scene.Box("floor", Vector3.zero, new Vector3(100, 1, 10));
		GameObject item = Scene.Prefab("itemClover", typeof(CharacterController), typeof(itemPickup), typeof(itemSpinner));
		itemDropper dropper = Scene.Make("fox", typeof(itemDropper)).GetComponent<itemDropper>();
		dropper.items = new[] { item };
		dropper.transform.position = new Vector3(0, 3, 0);
		// The cast to object is needed because a literal 0 converts implicitly to any enum.
		// Without it, SendMessage("dropItem", 0) would bind to the SendMessageOptions overload and
		// send no value.
		dropper.SendMessage("dropItem", (object)0);
		// Of the two calls, only one is expected to spawn a clone.
		dropper.SendMessage("dropItem", 1);
		Host.Frame();
		GameObject drop = GameObject.Find("itemClover(Clone)");
		float yaw = drop.transform.eulerAngles.y;
		Host.Run(0.25f);
		// After 0.25 seconds the drop is about 1.5 to the side and 1.2 above its start at y = 3.
		// It has also turned 45 degrees, a spin of 180 degrees a second.
		Assert.Equal(1.5f, drop.transform.position.x, 1);
		Assert.Equal(4.2f, drop.transform.position.y, 1);
		Assert.Equal(yaw + 45f, drop.transform.eulerAngles.y, 1);
		Assert.Equal(1, Scene.CountNamed("itemClover(Clone)"));
		Scene.NoErrors();
	}

	[Fact]
	public void TheNewItemAndPowerIconsFadeTowardTheCornerAndGoAndAPauseTakesThemAtOnce()
	{
		Host.Reset();
		GameObject item = Scene.Make("addItem", typeof(GUITexture), typeof(addItemGUI));
		item.GetComponent<GUITexture>().color = new Color(1, 1, 1, 1);
		GameObject power = Scene.Make("addPower", typeof(GUITexture), typeof(addPowerGUI));
		item.transform.position = power.transform.position = new Vector3(0.5f, 0.5f, 0);
		Host.Run(1f);
		// After one second the item icon has moved up and to the left and faded to about 0.67
		// alpha, while the power icon stands at about 0.33.
		Assert.True(item.transform.position.x < 0.4f && item.transform.position.y > 0.6f);
		Assert.Equal(0.67f, item.GetComponent<GUITexture>().color.a, 1);
		Assert.Equal(0.33f, power.GetComponent<GUITexture>().color.a, 1);
		Host.Run(2.5f);
		Assert.True(item == null);
		// By 3.5 seconds the item icon is gone, while the power icon, which has not moved, is at
		// 0.5 alpha; the power icon is gone by 6.5 seconds.
		Assert.Equal(0.5f, power.GetComponent<GUITexture>().color.a, 1);
		Assert.Equal(0.5f, power.transform.position.x);
		Host.Run(3f);
		Assert.True(power == null);
		power = Scene.Make("addPower", typeof(GUITexture), typeof(addPowerGUI));
		// With time stopped, a new power icon is removed within one frame.
		Time.timeScale = 0;
		Host.Frame();
		Assert.True(power == null);
		Scene.NoErrors();
	}
}
