/*
 * Drives the dialogue box, NPCs, the journal, tutorial hints and level triggers through their
 * scripts, building each piece in code and reading back texts, colours, PlayerPrefs and the
 * messages Heard components got. Player puts a Heard on the player so that startedTalking and
 * stoppedTalking can be counted. Trigger makes box-shaped trigger zones, while Box, HintBox and
 * Journal wire up the GUI objects their managers use. Input comes through Scene.Press, axes,
 * touches and mouse positions, with Host.Run or Host.Frame between steps. PlayerPrefs keys such as
 * saveNum and questNum1 set the save slot and the quest reached before a test starts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// Dialogue, the journal, tutorial hints and the level triggers, laid out as mainLevel holds them.
public class DialogueTests
{
	// ---- layout ----

	internal static Heard Player(Vector3 at)
	{
		return Scene.Player(at, typeof(Collider), typeof(Heard)).GetComponent<Heard>();
	}

	internal static GameObject Trigger(string name, Vector3 at, float size, params System.Type[] scripts)
	{
		GameObject go = Scene.Make(name, typeof(Collider));
		go.GetComponent<Collider>().isTrigger = true;
		// size sets all three edges, so a size of 4 gives a 4-unit cube centred on at.
		go.GetComponent<Collider>().size = new Vector3(size, size, size);
		go.transform.position = at;
		foreach (System.Type t in scripts) go.AddComponent(t);
		return go;
	}

	internal static dialogueManager Box()
	{
		GameObject box = Scene.Make("dialogueBox", typeof(GUITexture), typeof(AudioSource));
		dialogueManager d = box.AddComponent<dialogueManager>();
		d.dialogueText = Scene.Child(box, "text", typeof(GUIText)).GetComponent<GUIText>();
		d.downArrow = Scene.Child(box, "arrow", typeof(GUITexture)).GetComponent<GUITexture>();
		d.okButton = Scene.Child(box, "ok", typeof(GUITexture)).GetComponent<GUITexture>();
		// The item bar is a separate object with Heard, so dropItemBar and recoverItemBar can be
		// read from its got list.
		d.itemBar = Scene.Make("itemBar", typeof(Heard));
		return d;
	}

	internal static tutorialManager HintBox()
	{
		GameObject box = Scene.Make("tutorialBox", typeof(GUITexture));
		// The hint box starts grey at alpha 0, and the tests read that alpha to tell whether a
		// hint shows.
		box.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0f);
		tutorialManager t = box.AddComponent<tutorialManager>();
		t.line1 = Scene.Child(box, "line1", typeof(GUIText)).GetComponent<GUIText>();
		t.line2 = Scene.Child(box, "line2", typeof(GUIText)).GetComponent<GUIText>();
		return t;
	}

	/// Reads the open dialogue to its end, a page a press of jump.
	internal static void ReadThrough(Heard player)
	{
		// Takes the current stoppedTalking count, then presses jump once a second until the count
		// rises, at most ten times. If it never rises, the loop still ends and the caller's
		// asserts fail. The final 0.2 s lets the ending finish.
		int before = player.Count("stoppedTalking");
		for (int i = 0; i < 10 && player.Count("stoppedTalking") == before; i++)
		{
			Host.Run(1f);
			Scene.Press("p1jump");
		}
		Host.Run(0.2f);
	}

	internal static npcManager FetchNpc(GameObject item, GameObject reward)
	{
		// The hermit stands at the origin in a 4-unit trigger with a key prompt child. Its quest
		// is number 2, wants the monocle and completes at stage 3.
		GameObject npc = Trigger("hermit", Vector3.zero, 4f, typeof(npcManager), typeof(showKey), typeof(Heard));
		npc.GetComponent<showKey>().key = Scene.Child(npc, "key", typeof(Renderer));
		npcManager n = npc.GetComponent<npcManager>();
		n.requiredItem = "monocle";
		n.questId = 2;
		n.completedStage = 3;
		n.firstDialogue = new[] { "find my monocle" };
		n.completedDialogue = new[] { "thanks" };
		// postDialogue starts empty; the post-quest test replaces it.
		n.postDialogue = new string[0];
		n.postBroadcast = "ping";
		n.activateItem = item;
		n.rewardObject = reward;
		return n;
	}

	// ---- talking ----

	[Fact]
	public void UpInputNearAnNpcOpensTheDialogueBoxAndTakesControl()
	{
		Host.Reset();
		dialogueManager box = Box();
		tutorialManager hints = HintBox();
		Heard player = Player(Vector3.zero);
		FetchNpc(null, null);
		Host.Run(0.1f);
		// A hint is put up first, so the test can check that opening the dialogue hides it again,
		// back to alpha 0.
		hints.SendMessage("setTutorial", new Vector2(4f, 0f));
		Host.Run(0.2f);
		// Pressing key1down beside the hermit must open the box at alpha 0.5, begin typing find my
		// monocle, and tell the item bar to drop.
		Scene.Press("key1down");
		Host.Run(0.6f);
		Assert.Equal(1, player.Count("startedTalking"));
		Assert.Equal(0.5f, box.GetComponent<GUITexture>().color.a);
		Assert.StartsWith("f", box.dialogueText.text);
		Assert.Equal(new[] { "dropItemBar" }, box.itemBar.GetComponent<Heard>().got);
		Assert.Equal(0f, hints.GetComponent<GUITexture>().color.a);
		Scene.NoErrors();
	}

	[Fact]
	public void TheBoxTypesPagesSkipsAndAdvancesThenSavesAndHandsControlBack()
	{
		Host.Reset();
		// Slot 2 with gameMode2 = 1 is a saving game. playerX2 and playerBlock2 hold the values
		// that ending the dialogue must copy into saveX2 and saveBlock2.
		PlayerPrefs.SetInt("saveNum", 2);
		PlayerPrefs.SetInt("gameMode2", 1);
		PlayerPrefs.SetFloat("playerX2", 12f);
		PlayerPrefs.SetInt("playerBlock2", 4);
		dialogueManager box = Box();
		// The player stands 50 units out, away from any NPC trigger.
		Heard player = Player(new Vector3(50f, 0f, 0f));
		Heard gui = Scene.Make("GUI", typeof(Heard)).GetComponent<Heard>();
		Heard gens = Scene.Make("Generators", typeof(Heard)).GetComponent<Heard>();
		Heard npc = Scene.Make("npc", typeof(Heard)).GetComponent<Heard>();
		Host.Frame();
		// Seven pages: the first six are joined by newlines into one screen, which leaves xy alone
		// on a second screen.
		box.SendMessage("startDialogue", new[] { "ab", "c", "d", "e", "f", "g", "xy" });
		// finishedObject names the npc that must also get stoppedTalking at the end.
		box.SendMessage("finishedObject", npc.gameObject);
		// After 0.55 s only the a has been typed; one key1down press then fills in the whole first
		// screen at once.
		Host.Run(0.55f);
		Assert.Equal("a", box.dialogueText.text);
		Scene.Press("key1down");
		Assert.Equal("ab\nc\nd\ne\nf\ng", box.dialogueText.text);
		Host.Run(0.3f);
		// Pushing the vertical axis up for one frame moves on to the last screen, which enables
		// the OK button.
		Input.SetAxis("p1vertical", 1f);
		Host.Frame();
		Input.SetAxis("p1vertical", 0f);
		Host.Run(1f);
		Assert.Equal("xy", box.dialogueText.text);
		Assert.True(box.okButton.enabled);
		// A touch at (640, 300) that begins and is cleared the next frame presses OK and ends the
		// dialogue.
		Input.SetTouches(new Touch(new Vector2(640f, 300f), TouchPhase.Began));
		Host.Frame();
		Input.SetTouches();
		Host.Run(1f);
		Assert.Equal(1, player.Count("stoppedTalking"));
		Assert.Equal(1, npc.Count("stoppedTalking"));
		Assert.Contains("recoverItemBar", box.itemBar.GetComponent<Heard>().got);
		// Ending the dialogue saved the game: the position was copied, savedGameFade was sent to
		// GUI, and saveTerrainData True was sent to Generators.
		Assert.Equal(12f, PlayerPrefs.GetFloat("saveX2"));
		Assert.Equal(4, PlayerPrefs.GetInt("saveBlock2"));
		Assert.Equal(new[] { "savedGameFade" }, gui.got);
		Assert.Equal(new[] { "saveTerrainData True" }, gens.got);
		Assert.Equal(0f, box.GetComponent<GUITexture>().color.a);
		Scene.NoErrors();
	}

	[Fact]
	public void APressWhileALaterPageTypesFinishesThatPage()
	{
		Host.Reset();
		dialogueManager box = Box();
		Heard player = Player(Vector3.zero);
		Host.Frame();
		// Seven pages again, with please alone on the second screen.
		box.SendMessage("startDialogue", new[] { "a", "b", "c", "d", "e", "f", "please" });
		Host.Run(3f);
		// By 3 s the first screen is typed, and this jump moves on to please. The next jump, 0.3 s
		// later while please is still typing, only completes it: a second later please is still
		// shown and the talk has not ended.
		Scene.Press("p1jump");
		Host.Run(0.3f);
		Scene.Press("p1jump");
		Assert.Equal("please", box.dialogueText.text);
		Host.Run(1f);
		Assert.Equal("please", box.dialogueText.text);
		Assert.Equal(0, player.Count("stoppedTalking"));
		Scene.NoErrors();
	}

	[Fact]
	public void AnEmptyLastPageIsDroppedAndHardcoreDoesNotSave()
	{
		Host.Reset();
		dialogueManager box = Box();
		Heard player = Player(Vector3.zero);
		Heard gui = Scene.Make("GUI", typeof(Heard)).GetComponent<Heard>();
		Host.Frame();
		// Exactly six pages fill one screen, so no empty second screen follows. OK shows once
		// typing is done, and one jump ends the talk.
		box.SendMessage("startDialogue", new[] { "a", "b", "c", "d", "e", "f" });
		Host.Run(3f);
		Assert.True(box.okButton.enabled);
		Scene.Press("p1jump");
		Assert.Equal(1, player.Count("stoppedTalking"));
		// No saveNum or gameMode is set, so this run is the hardcore case and nothing may be
		// saved: no savedGameFade and no saveX0.
		Assert.Empty(gui.got);
		Assert.False(PlayerPrefs.HasKey("saveX0"));
		Scene.NoErrors();
	}

	[Fact]
	public void AFetchQuestNpcSetsTheQuestAndWithTheItemHeldGivesItsReward()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		Box();
		Heard player = Player(Vector3.zero);
		GameObject item = new GameObject("monocleItem");
		// The quest item starts inactive, and the first talk must switch it on.
		item.SetActive(false);
		npcManager npc = FetchNpc(item, Scene.Prefab("reward"));
		Host.Run(0.1f);
		Scene.Press("key1down");
		ReadThrough(player);
		// After the first talk, slot 1's quest is 2 (the NPC's questId) at stage 1.
		Assert.Equal(2, PlayerPrefs.GetInt("questNum1"));
		Assert.Equal(1, PlayerPrefs.GetInt("questStage1"));
		Assert.True(item.activeSelf);
		// Talking again without the item only repeats the first dialogue.
		Scene.Press("key1down");
		ReadThrough(player);
		Assert.Null(GameObject.Find("reward(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("questStage1"));
		// monocle1 marks the item as held in slot 1. The third talk must then give the reward, set
		// stage 3, send ping to the NPC itself and remove its key prompt.
		PlayerPrefs.SetInt("monocle1", 1);
		Scene.Press("key1down");
		ReadThrough(player);
		Assert.NotNull(GameObject.Find("reward(Clone)"));
		Assert.Equal(3, PlayerPrefs.GetInt("questStage1"));
		Assert.Equal(1, npc.GetComponent<Heard>().Count("ping"));
		Assert.Null(GameObject.Find("hermit/key"));
		Assert.Equal(3, player.Count("startedTalking"));
		Scene.NoErrors();
	}

	[Fact]
	public void AnNpcWhoseQuestIsPastOnlyGivesItsPostDialogue()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		// questNum1 = 3 is past this NPC's quest 2, so only its post dialogue may play.
		PlayerPrefs.SetInt("questNum1", 3);
		dialogueManager box = Box();
		Heard player = Player(Vector3.zero);
		npcManager npc = FetchNpc(null, Scene.Prefab("reward"));
		npc.postDialogue = new[] { "hello again" };
		Host.Run(0.1f);
		Scene.Press("key1down");
		// After 0.8 s, hello again must have typed at least he.
		Host.Run(0.8f);
		Assert.StartsWith("he", box.dialogueText.text);
		ReadThrough(player);
		Assert.Null(GameObject.Find("reward(Clone)"));
		Assert.True(GameObject.Find("hermit/key") != null);
		Scene.NoErrors();
	}

	[Fact]
	public void AStoryCharacterTalkedToByTouchSetsItsStageAndHandsOnItsItemAndMessage()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		PlayerPrefs.SetInt("questNum1", 3);
		Box();
		Heard player = Player(Vector3.zero);
		// A dialogueOnly NPC in a 4-unit trigger at the origin: quest 6 at stage 1, with the item
		// photo, to be talked to only once.
		GameObject npc = Trigger("ghost", Vector3.zero, 4f, typeof(dialogueOnly), typeof(Heard));
		dialogueOnly d = npc.GetComponent<dialogueOnly>();
		d.questId = 6;
		d.questStage = 1;
		d.itemString = "photo";
		d.dialogue = new[] { "take this" };
		d.postDialogue = new[] { "farewell" };
		d.talkOnlyOnce = true;
		d.itemAfterTalking = Scene.Prefab("photoItem");
		d.messageAfterTalking = "ping";
		Host.Run(0.1f);
		// A touch at (640, 100) starts this talk instead of key1down.
		Input.SetTouches(new Touch(new Vector2(640f, 100f), TouchPhase.Began));
		Host.Frame();
		Input.SetTouches();
		ReadThrough(player);
		Assert.Equal(6, PlayerPrefs.GetInt("questNum1"));
		Assert.Equal(1, PlayerPrefs.GetInt("questStage1"));
		Assert.NotNull(GameObject.Find("photoItem(Clone)"));
		Assert.Equal(1, npc.GetComponent<Heard>().Count("ping"));
		// Talked to once, it only says its farewell and gives nothing more.
		Scene.Press("key1down");
		ReadThrough(player);
		Assert.Equal(1, npc.GetComponent<Heard>().Count("ping"));
		Scene.NoErrors();
	}

	[Fact]
	public void TheKeyPromptShowsWhileThePlayerIsNearAndGoesWhenDeleted()
	{
		Host.Reset();
		GameObject npc = Trigger("priest", Vector3.zero, 4f);
		GameObject key = Scene.Child(npc, "key", typeof(Renderer));
		npc.AddComponent<showKey>().key = key;
		// The player starts 20 units away, outside the 4-unit trigger. Moving in and out must
		// toggle the key's renderer within 0.1 s each time.
		Heard player = Player(new Vector3(20f, 0f, 0f));
		Host.Run(0.1f);
		Assert.False(key.GetComponent<Renderer>().enabled);
		player.transform.position = Vector3.zero;
		Host.Run(0.1f);
		Assert.True(key.GetComponent<Renderer>().enabled);
		player.transform.position = new Vector3(20f, 0f, 0f);
		Host.Run(0.1f);
		Assert.False(key.GetComponent<Renderer>().enabled);
		// deleteKey must destroy the key, which shows a frame later through Unity's null
		// comparison.
		npc.SendMessage("deleteKey");
		Host.Frame();
		Assert.True(key == null);
		Scene.NoErrors();
	}

	// ---- the journal ----

	static T Gui<T>(GameObject parent, string name, float x, float y) where T : Component
	{
		GameObject go = Scene.Child(parent, name, typeof(T));
		// Positions are viewport fractions. GUI elements also get a 200 × 20 pixel inset from that
		// corner, and Click and the hover check aim inside it.
		go.transform.localPosition = new Vector3(x, y, 0f);
		GUIElement e = go.GetComponent<GUIElement>();
		if (e != null) e.pixelInset = new Rect(0f, 0f, 200f, 20f);
		return go.GetComponent<T>();
	}

	static journalManager Journal()
	{
		GameObject inventory = Scene.Make("Inventory", typeof(Heard));
		GameObject page = Scene.Child(inventory, "journal", typeof(GUITexture));
		journalManager j = page.AddComponent<journalManager>();
		j.titles = new GUIText[14];
		for (int i = 0; i < 14; i++)
		{
			// Fourteen titles are stacked 0.05 apart going down from y = 0.8, each carrying
			// journalInfo for hovering.
			j.titles[i] = Gui<GUIText>(page, "title" + i, 0.2f, 0.8f - i * 0.05f);
			j.titles[i].gameObject.AddComponent<journalInfo>();
		}
		j.info = new[] { Gui<GUIText>(page, "info0", 0.5f, 0.5f), Gui<GUIText>(page, "info1", 0.5f, 0.4f), Gui<GUIText>(page, "info2", 0.5f, 0.3f) };
		j.darken = Gui<GUITexture>(page, "darken", 0f, 0f);
		j.closeButton = Gui<GUITexture>(page, "close", 0.9f, 0.9f);
		j.closeButton.gameObject.AddComponent<closeJournal>();
		j.itemIcon = Gui<GUITexture>(page, "icon", 0.7f, 0.1f);
		j.itemInfo = Gui<GUIText>(page, "iconText", 0.7f, 0.05f);
		// Eleven item texture slots are left empty here; the item test fills them.
		j.itemTextures = new Texture[11];
		j.selector = Gui<GUITexture>(page, "selector", 0.2f, 0.8f);
		// The journal button sits on Inventory at (0.05, 0.95), the point the opening tests click.
		Gui<GUITexture>(inventory, "journalButton", 0.05f, 0.95f).gameObject.AddComponent<journalButton>().journal = page;
		PlayerPrefs.SetInt("saveNum", 1);
		PlayerPrefs.SetInt("questNum1", 3);
		Host.Frame();
		return j;
	}

	static void Click(float x, float y)
	{
		// Turns a viewport point into screen pixels plus 5 px, so the pointer lands inside the 200
		// × 20 inset. The button is held for one frame and released on the next.
		Input.SetMouse(new Vector3(x * Screen.width + 5f, y * Screen.height + 5f, 0f));
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
	}

	[Fact]
	public void TheJournalOpensOnlyWhilePausedAndListsTheQuestsReached()
	{
		Host.Reset();
		journalManager j = Journal();
		Assert.Equal(1, PlayerPrefs.GetInt("questStage1"));
		// The first click is made at normal time scale and must not open the journal; the second,
		// with timeScale at 0, must open it.
		Click(0.05f, 0.95f);
		Assert.False(j.titles[0].enabled);
		Time.timeScale = 0f;
		Click(0.05f, 0.95f);
		Assert.True(j.titles[0].enabled && j.closeButton.enabled);
		// Three quests reached list three titles, and the fourth stays null.
		Assert.Equal(new[] { "风之长老", "隐居老人", "敏捷长老", null }, new[] { j.titles[0].text, j.titles[1].text, j.titles[2].text, j.titles[3].text });
		Assert.StartsWith("我见过了风之长老", j.info[0].text);
		Assert.Null(j.info[1].text);
		Assert.Equal(0f, Time.timeScale);
		Scene.NoErrors();
	}

	[Fact]
	public void TheJournalIsBrowsedByKeysAndByHoveringATitle()
	{
		Host.Reset();
		journalManager j = Journal();
		Time.timeScale = 0f;
		j.SendMessage("turnOnJournal");
		Scene.Press("key1down");
		// key1down moves the selector to the second title, at 0.8 − 0.05 = 0.75, less a 0.008
		// offset.
		Assert.Equal(0.75f - 0.008f, j.selector.transform.localPosition.y, 4);
		Assert.True(j.selector.enabled);
		Assert.StartsWith("他告诉我", j.info[0].text);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), j.info[0].color);
		// Hovering at y = 0.7, the height of the third title, switches the info to that quest.
		Input.SetMouse(new Vector3(0.2f * Screen.width + 5f, 0.7f * Screen.height + 5f, 0f));
		Host.Frame();
		Assert.StartsWith("敏捷长老教给我", j.info[0].text);
		Assert.StartsWith("发生什么事了", j.info[1].text);
		Scene.NoErrors();
	}

	[Fact]
	public void TheJournalShowsTheItemOfTheCurrentStageAndOfFinishedQuests()
	{
		Host.Reset();
		journalManager j = Journal();
		// Quest 6 at stage 2 must show item texture 3. One key1down moves down the list to texture
		// 2, and the next to 圣髑1, whose texture is not checked.
		PlayerPrefs.SetInt("questNum1", 6);
		PlayerPrefs.SetInt("questStage1", 2);
		for (int i = 0; i < 11; i++) j.itemTextures[i] = new Texture2D();
		Time.timeScale = 0f;
		j.SendMessage("turnOnJournal");
		Assert.Equal("全家福", j.itemInfo.text);
		Assert.Same(j.itemTextures[3], j.itemIcon.texture);
		Assert.Equal(" ", j.info[0].text);
		Scene.Press("key1down");
		Assert.Equal("牧师的十字架", j.itemInfo.text);
		Assert.Same(j.itemTextures[2], j.itemIcon.texture);
		Scene.Press("key1down");
		Assert.Equal("圣髑1", j.itemInfo.text);
		Scene.NoErrors();
	}

	[Fact]
	public void TheJournalClosesByItsButtonOrByKeyAndAsksTheInventoryToRecheck()
	{
		Host.Reset();
		journalManager j = Journal();
		Heard inventory = GameObject.Find("Inventory").GetComponent<Heard>();
		Time.timeScale = 0f;
		j.SendMessage("turnOnJournal");
		// Clicking close at (0.9, 0.9) must hide the titles, button and page and clear the title
		// texts; after reopening, p1power closes it too. Each close sends checkInventoryState to
		// Inventory, so two closes give a count of 2.
		Click(0.9f, 0.9f);
		Assert.False(j.titles[0].enabled || j.closeButton.enabled || j.GetComponent<GUITexture>().enabled);
		Assert.Null(j.titles[0].text);
		j.SendMessage("turnOnJournal");
		Scene.Press("p1power");
		Assert.False(j.titles[0].enabled);
		Assert.Equal(2, inventory.Count("checkInventoryState"));
		Scene.NoErrors();
	}

	// ---- tutorial hints ----

	[Fact]
	public void AHintShowsFromItsTriggerZoneAndFadesAway()
	{
		Host.Reset();
		tutorialManager box = HintBox();
		// A type 3 hint zone sits at the origin, and the player walks in from x = 20.
		GameObject zone = Trigger("hintZone", Vector3.zero, 4f, typeof(tutorialTrigger));
		zone.GetComponent<tutorialTrigger>().tutorialType = 3;
		Heard player = Player(new Vector3(20f, 0f, 0f));
		Host.Run(0.1f);
		player.transform.position = Vector3.zero;
		Host.Run(0.5f);
		Assert.Equal("点击屏幕中央", box.line1.text);
		Assert.Equal("获取食物补充体力", box.line2.text);
		Assert.True(box.GetComponent<GUITexture>().color.a >= 0.5f);
		// Once the hint shows, the zone must remove itself, and the hint must fade to alpha 0
		// within 6 s.
		Assert.True(zone == null);
		Host.Run(6f);
		Assert.True(box.GetComponent<GUITexture>().color.a <= 0f);
		Scene.NoErrors();
	}

	[Fact]
	public void AHintShowsAtSceneStartWithTheControllerWording()
	{
		Host.Reset();
		// A joystick name switches hint 4 to its controller wording.
		Input.SetJoystickNames("pad");
		tutorialManager box = HintBox();
		Scene.Make("hintAtStart", typeof(sendTutorial)).GetComponent<sendTutorial>().tutorialType = 4;
		Host.Run(0.5f);
		Assert.Equal("按下控制器来", box.line1.text);
		Assert.Equal("与别人交流", box.line2.text);
		Scene.NoErrors();
	}

	[Fact]
	public void AHintByMessageChainsToTheNextAndFlashesThePowerButton()
	{
		Host.Reset();
		tutorialManager box = HintBox();
		GameObject gui = new GameObject("GUI");
		buttonFader power = Scene.Child(gui, "power-mobile", typeof(GUITexture), typeof(buttonFader)).GetComponent<buttonFader>();
		power.tutTexture = new Texture2D();
		Host.Frame();
		// The hint type goes in the x of a Vector2.
		box.SendMessage("setTutorial", new Vector2(5f, 0f));
		Host.Run(0.5f);
		Assert.Equal("在菜单的1-6个槽里分配", box.line1.text);
		// After 6 s hint 5 must have handed on to the next hint, which puts tutTexture on the
		// power button. 1.1 s later the button is above half alpha, and 5 s after that its texture
		// is cleared.
		Host.Run(6f);
		Assert.Equal("按1-6来选择物品和", box.line1.text);
		Assert.Same(power.tutTexture, power.GetComponent<GUITexture>().texture);
		Host.Run(1.1f);
		Assert.True(power.GetComponent<GUITexture>().color.a > 0.5f);
		Host.Run(5f);
		Assert.Null(power.GetComponent<GUITexture>().texture);
		Scene.NoErrors();
	}

	[Fact]
	public void WithHintsOffNoHintShows()
	{
		Host.Reset();
		// tutorialSet = 1 turns hints off, so the box must deactivate and its line stay empty.
		PlayerPrefs.SetInt("tutorialSet", 1);
		tutorialManager box = HintBox();
		Host.Frame();
		Scene.Make("hintAtStart", typeof(sendTutorial)).GetComponent<sendTutorial>().tutorialType = 4;
		Host.Run(1f);
		Assert.False(box.gameObject.activeSelf);
		Assert.Equal("", box.line1.text);
		Scene.NoErrors();
	}

	[Fact]
	public void TheSkillButtonFlashesForTheAttackHintOrHidesWhenButtonsAreOff()
	{
		Host.Reset();
		// buttonSet = 1 keeps the skill button active. Hint 2 must raise its alpha above 0.7, and
		// 5 s later the alpha must be back at its minimum.
		PlayerPrefs.SetInt("buttonSet", 1);
		tutorialManager box = HintBox();
		GameObject gui = new GameObject("GUI");
		buttonFader skill = Scene.Child(gui, "skill-mobile", typeof(GUITexture), typeof(buttonFader)).GetComponent<buttonFader>();
		skill.skillButton = true;
		Host.Frame();
		Assert.True(skill.gameObject.activeSelf);
		box.SendMessage("setTutorial", new Vector2(2f, 0f));
		Host.Run(1.05f);
		Assert.Equal("朝敌人移动，按s键", box.line1.text);
		Assert.True(skill.GetComponent<GUITexture>().color.a > 0.7f);
		Host.Run(5f);
		Assert.Equal(skill.minimum, skill.GetComponent<GUITexture>().color.a);
		// With buttonSet back at 0, a new skill button must hide itself on its first frame.
		PlayerPrefs.SetInt("buttonSet", 0);
		GameObject hidden = Scene.Child(gui, "skill-mobile2", typeof(GUITexture), typeof(buttonFader));
		hidden.GetComponent<buttonFader>().skillButton = true;
		Host.Frame();
		Assert.False(hidden.activeSelf);
		Scene.NoErrors();
	}

	// ---- level triggers ----

	[Fact]
	public void LevelTriggersSendTheirMessageOrSwitchTheirTarget()
	{
		Host.Reset();
		Heard target = Scene.Make("target", typeof(Heard)).GetComponent<Heard>();
		GameObject door = new GameObject("door");
		// Both trigger zones and the sender point at the same target, and the player starts inside
		// both zones.
		messageTrigger m = Trigger("messageZone", Vector3.zero, 4f, typeof(messageTrigger)).GetComponent<messageTrigger>();
		m.message = "ping";
		m.targetObject = target.gameObject;
		activateTrigger a = Trigger("doorZone", Vector3.zero, 4f, typeof(activateTrigger)).GetComponent<activateTrigger>();
		a.target = door;
		a.deactivateOnEnter = true;
		messageSender s = Scene.Make("sender", typeof(messageSender)).GetComponent<messageSender>();
		s.message = "ping";
		s.targetObject = target.gameObject;
		Heard player = Player(Vector3.zero);
		Host.Run(0.1f);
		// The message zone must send one ping and then disable itself, and the door zone must
		// deactivate the door.
		Assert.Equal(1, target.Count("ping"));
		Assert.False(m.enabled);
		Assert.False(door.activeSelf);
		// A one-time trigger stays spent when the player walks out and back in.
		player.transform.position = new Vector3(20f, 0f, 0f);
		Host.Run(0.1f);
		player.transform.position = Vector3.zero;
		Host.Run(0.1f);
		Assert.Equal(1, target.Count("ping"));
		// SendMessage runs at once, so the sender's ping is counted without waiting a frame.
		s.SendMessage("sendTheMessage");
		Assert.Equal(2, target.Count("ping"));
		Scene.NoErrors();
	}
}
