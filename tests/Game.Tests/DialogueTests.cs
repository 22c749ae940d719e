using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// Stands in for the scene objects that only listen (the player, "GUI", "Generators", the item
/// bar): it notes the messages the game's scripts send them.
public class Heard : MonoBehaviour
{
	public List<string> got = new List<string>();
	public int Count(string message) { return got.FindAll(m => m == message).Count; }
	void startedTalking() { got.Add("startedTalking"); }
	void stoppedTalking() { got.Add("stoppedTalking"); }
	void dropItemBar() { got.Add("dropItemBar"); }
	void recoverItemBar() { got.Add("recoverItemBar"); }
	void savedGameFade() { got.Add("savedGameFade"); }
	void saveTerrainData(bool full) { got.Add("saveTerrainData " + full); }
	void checkInventoryState() { got.Add("checkInventoryState"); }
	void addPower() { got.Add("addPower"); }
	void updateSkills() { got.Add("updateSkills"); }
	void turnToToad() { got.Add("turnToToad"); }
	void knockbackUp() { got.Add("knockbackUp"); }
	void wentOutdoors() { got.Add("wentOutdoors"); }
	void addLightKarma(float amount) { got.Add("addLightKarma " + amount); }
	void ping() { got.Add("ping"); }
}

/// Dialogue, the journal, tutorial hints and the level triggers, laid out as mainLevel holds them.
public class DialogueTests
{
	// ---- layout ----

	internal static Heard Player(Vector3 at)
	{
		GameObject p = Scene.Make("Player", typeof(Collider), typeof(Heard));
		p.tag = "Player";
		p.transform.position = at;
		return p.GetComponent<Heard>();
	}

	internal static GameObject Trigger(string name, Vector3 at, float size, params System.Type[] scripts)
	{
		GameObject go = Scene.Make(name, typeof(Collider));
		go.GetComponent<Collider>().isTrigger = true;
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
		d.itemBar = Scene.Make("itemBar", typeof(Heard));
		return d;
	}

	internal static tutorialManager HintBox()
	{
		GameObject box = Scene.Make("tutorialBox", typeof(GUITexture));
		box.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0f);
		tutorialManager t = box.AddComponent<tutorialManager>();
		t.line1 = Scene.Child(box, "line1", typeof(GUIText)).GetComponent<GUIText>();
		t.line2 = Scene.Child(box, "line2", typeof(GUIText)).GetComponent<GUIText>();
		return t;
	}

	internal static void Press(string button)
	{
		Input.SetButton(button, true);
		Host.Frame();
		Input.SetButton(button, false);
		Host.Frame();
	}

	/// Reads the open dialogue to its end, a page a press of jump.
	internal static void ReadThrough(Heard player)
	{
		int before = player.Count("stoppedTalking");
		for (int i = 0; i < 10 && player.Count("stoppedTalking") == before; i++)
		{
			Host.Run(1f);
			Press("p1jump");
		}
		Host.Run(0.2f);
	}

	static npcManager FetchNpc(GameObject item, GameObject reward)
	{
		GameObject npc = Trigger("hermit", Vector3.zero, 4f, typeof(npcManager), typeof(showKey), typeof(Heard));
		npc.GetComponent<showKey>().key = Scene.Child(npc, "key", typeof(Renderer));
		npcManager n = npc.GetComponent<npcManager>();
		n.requiredItem = "monocle";
		n.questId = 2;
		n.completedStage = 3;
		n.firstDialogue = new[] { "find my monocle" };
		n.completedDialogue = new[] { "thanks" };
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
		hints.SendMessage("setTutorial", new Vector2(4f, 0f));
		Host.Run(0.2f);
		Press("key1down");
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
		PlayerPrefs.SetInt("saveNum", 2);
		PlayerPrefs.SetInt("gameMode2", 1);
		PlayerPrefs.SetFloat("playerX2", 12f);
		PlayerPrefs.SetInt("playerBlock2", 4);
		dialogueManager box = Box();
		Heard player = Player(new Vector3(50f, 0f, 0f));
		Heard gui = Scene.Make("GUI", typeof(Heard)).GetComponent<Heard>();
		Heard gens = Scene.Make("Generators", typeof(Heard)).GetComponent<Heard>();
		Heard npc = Scene.Make("npc", typeof(Heard)).GetComponent<Heard>();
		Host.Frame();
		box.SendMessage("startDialogue", new[] { "ab", "c", "d", "e", "f", "g", "xy" });
		box.SendMessage("finishedObject", npc.gameObject);
		Host.Run(0.55f);
		Assert.Equal("a", box.dialogueText.text);
		Press("key1down");
		Assert.Equal("ab\nc\nd\ne\nf\ng", box.dialogueText.text);
		Host.Run(0.3f);
		Input.SetAxis("p1vertical", 1f);
		Host.Frame();
		Input.SetAxis("p1vertical", 0f);
		Host.Run(1f);
		Assert.Equal("xy", box.dialogueText.text);
		Assert.True(box.okButton.enabled);
		Input.SetTouches(new Touch(new Vector2(640f, 300f), TouchPhase.Began));
		Host.Frame();
		Input.SetTouches();
		Host.Run(1f);
		Assert.Equal(1, player.Count("stoppedTalking"));
		Assert.Equal(1, npc.Count("stoppedTalking"));
		Assert.Contains("recoverItemBar", box.itemBar.GetComponent<Heard>().got);
		Assert.Equal(12f, PlayerPrefs.GetFloat("saveX2"));
		Assert.Equal(4, PlayerPrefs.GetInt("saveBlock2"));
		Assert.Equal(new[] { "savedGameFade" }, gui.got);
		Assert.Equal(new[] { "saveTerrainData True" }, gens.got);
		Assert.Equal(0f, box.GetComponent<GUITexture>().color.a);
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
		box.SendMessage("startDialogue", new[] { "a", "b", "c", "d", "e", "f" });
		Host.Run(3f);
		Assert.True(box.okButton.enabled);
		Press("p1jump");
		Assert.Equal(1, player.Count("stoppedTalking"));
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
		item.SetActive(false);
		npcManager npc = FetchNpc(item, Host.Prefab(new GameObject("reward")));
		Host.Run(0.1f);
		Press("key1down");
		ReadThrough(player);
		Assert.Equal(2, PlayerPrefs.GetInt("questNum1"));
		Assert.Equal(1, PlayerPrefs.GetInt("questStage1"));
		Assert.True(item.activeSelf);
		// Talking again without the item only repeats the first dialogue.
		Press("key1down");
		ReadThrough(player);
		Assert.Null(GameObject.Find("reward(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("questStage1"));
		PlayerPrefs.SetInt("monocle1", 1);
		Press("key1down");
		ReadThrough(player);
		Assert.NotNull(GameObject.Find("reward(Clone)"));
		Assert.Equal(3, PlayerPrefs.GetInt("questStage1"));
		Assert.Equal(1, npc.GetComponent<Heard>().Count("ping"));
		Assert.Null(GameObject.Find("hermit/key"));
		Assert.Equal(3, player.Count("startedTalking"));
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
		GameObject npc = Trigger("ghost", Vector3.zero, 4f, typeof(dialogueOnly), typeof(Heard));
		dialogueOnly d = npc.GetComponent<dialogueOnly>();
		d.questId = 6;
		d.questStage = 1;
		d.itemString = "photo";
		d.dialogue = new[] { "take this" };
		d.postDialogue = new string[0];
		d.itemAfterTalking = Host.Prefab(new GameObject("photoItem"));
		d.messageAfterTalking = "ping";
		Host.Run(0.1f);
		Input.SetTouches(new Touch(new Vector2(640f, 100f), TouchPhase.Began));
		Host.Frame();
		Input.SetTouches();
		ReadThrough(player);
		Assert.Equal(6, PlayerPrefs.GetInt("questNum1"));
		Assert.Equal(1, PlayerPrefs.GetInt("questStage1"));
		Assert.NotNull(GameObject.Find("photoItem(Clone)"));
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
		Heard player = Player(new Vector3(20f, 0f, 0f));
		Host.Run(0.1f);
		Assert.False(key.GetComponent<Renderer>().enabled);
		player.transform.position = Vector3.zero;
		Host.Run(0.1f);
		Assert.True(key.GetComponent<Renderer>().enabled);
		player.transform.position = new Vector3(20f, 0f, 0f);
		Host.Run(0.1f);
		Assert.False(key.GetComponent<Renderer>().enabled);
		npc.SendMessage("deleteKey");
		Host.Frame();
		Assert.True(key == null);
		Scene.NoErrors();
	}
}
