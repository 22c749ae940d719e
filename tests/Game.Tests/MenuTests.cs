/*
 * Tests the main menu by assembling its scene in code and then driving it with keys, pad, mouse
 * clicks and saved PlayerPrefs. MainMenu.Build first makes the options panel, then the five title
 * buttons, three save slots, the difficulty buttons and the fader. Each piece is linked into
 * menuManager and optionsManager by reflection on the field names, and one frame is run at the
 * end. Choose moves the cursor down from Continue and presses jump. The tests check what is shown,
 * the PlayerPrefs and save files written, the scenes loaded and whether the application quits.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// The mainMenu scene as it holds the scripts: the title buttons, the three save slots, the
/// difficulty buttons, the fader, the options panel and the camera with its image effects.
internal static class MainMenu
{
	/// <summary>
	/// The colour a highlighted title button is expected to have; pressing the button halves its
	/// alpha to 0.25.
	/// </summary>
	public static readonly Color Lit = new Color(0f, 0.25f, 1f, 0.5f);

	static void Set(object target, string field, object value)
	{
		// GetField finds only public fields, so each name passed here must match a public field
		// exactly; otherwise it returns null and the call throws.
		target.GetType().GetField(field).SetValue(target, value);
	}

	public static optionsManager Options()
	{
		GameObject panel = Gui.Fader("options", typeof(optionsManager));
		optionsManager o = panel.GetComponent<optionsManager>();
		// Each row name is both a text field and, with "Box" added, a checkbox field of
		// optionsManager.
		string[] rows = { "sunshaft", "bloom", "vignette", "swipe", "button", "tutorial" };
		for (int i = 0; i < rows.Length; i++)
		{
			Set(o, rows[i], Gui.Text(panel, rows[i]));
			// Rows are placed 0.08 apart starting from 0.8, so the sixth row sits at y 0.4.
			GameObject box = Gui.Make(rows[i] + "Box", 0.7f, 0.8f - 0.08f * i, typeof(checkboxMouse));
			box.transform.parent = panel.transform;
			// controllerPos counts rows from 1 in list order.
			box.GetComponent<checkboxMouse>().controllerPos = i + 1;
			Set(o, rows[i] + "Box", box.GetComponent<GUITexture>());
		}
		foreach (string name in new[] { "optionsTitle", "volumeText", "version" }) Set(o, name, Gui.Text(panel, name));
		GameObject track = Scene.Make("volume");
		track.transform.position = new Vector3(0.5f, 0.2f, 0f);
		track.transform.localScale = new Vector3(0.5f, 1f, 1f);
		track.transform.parent = panel.transform;
		o.volumeBg = Scene.Child(track, "volumeBg", typeof(GUITexture)).GetComponent<GUITexture>();
		GameObject knob = Gui.Make("volumeSlider", 0.5f, 0.2f, typeof(volumeMouse));
		knob.transform.parent = track.transform;
		o.volumeSlider = knob.GetComponent<GUITexture>();
		GameObject back = Gui.Make("back", 0.5f, 0.1f, typeof(optionsBackMouse));
		back.transform.parent = panel.transform;
		o.back = back.GetComponent<GUITexture>();
		o.cam = Scene.Make("Main Camera", typeof(Camera), typeof(settingsManager), typeof(DepthOfFieldScatter), typeof(FastBloom),
			typeof(SunShafts), typeof(ContrastStretchEffect), typeof(ScreenOverlay), typeof(NoiseAndGrain));

		o.checkOn = new Texture();
		o.checkOff = new Texture();
		return o;
	}

	public static menuManager Build()
	{
		optionsManager o = Options();
		GameObject menuObject = new GameObject("menu");
		o.menu = menuObject;
		menuManager m = menuObject.AddComponent<menuManager>();
		// The names are both the GameObject names and the menuManager fields that the buttons are
		// stored in.
		foreach (string name in new[] { "continueButton", "newGameButton", "multiplayerButton", "optionsButton", "quitButton" })
		{
			GameObject button = Gui.Make(name, 0.5f, 0.5f, typeof(menuButton));
			// Each menuButton has a bool field named after its own button, which marks which
			// button this one is.
			Set(button.GetComponent<menuButton>(), name, true);
			button.GetComponent<menuButton>().menu = menuObject;
			button.GetComponent<menuButton>().options = o.gameObject;
			Set(m, name, button);
		}
		for (int n = 1; n <= 3; n++)
		{
			// The slots sit at x 0.25, 0.5 and 0.75, left to right, which is the order key1right
			// steps through them.
			GameObject slot = Gui.Make("Save " + n, 0.25f * n, 0.6f, typeof(saveInfoManager), typeof(saveSlotMouse));
			saveInfoManager info = slot.GetComponent<saveInfoManager>();
			foreach (string name in new[] { "saveNum", "growthText", "progressText", "dayText", "gameTypeText" }) Set(info, name, Gui.Text(slot, name));
			info.deerImage = Scene.Child(slot, "deerImage", typeof(GUITexture)).GetComponent<GUITexture>();
			// Six textures are made so that a deerType up to 5 can index deerTextures.
			info.deerTextures = Scene.Textures(6);
			slot.GetComponent<saveSlotMouse>().menu = menuObject;
			Set(m, "saveSlot" + n, slot);
		}
		m.normalButton = Gui.Make("normal", 0.3f, 0.3f, typeof(gameModeMouse)).GetComponent<GUITexture>();
		m.hardButton = Gui.Make("hardcore", 0.7f, 0.3f, typeof(gameModeMouse)).GetComponent<GUITexture>();
		m.normalButton.GetComponent<gameModeMouse>().menu = m.hardButton.GetComponent<gameModeMouse>().menu = menuObject;
		m.title = Scene.Make("title", typeof(GUITexture)).GetComponent<GUITexture>();
		m.backButton = Scene.Make("backButton", typeof(GUITexture)).GetComponent<GUITexture>();
		m.fader = Gui.Fader("fader", typeof(fadeThenLoad));
		m.options = o.gameObject;
		m.saveWhite = new Texture();
		m.saveBlue = new Texture();
		// The frame lets menuManager apply its starting state before the tests read it.
		Host.Frame();
		return m;
	}

	public static bool Shown(string name) { return GameObject.Find(name).GetComponent<GUITexture>().enabled; }

	public static string Text(string path) { return GameObject.Find(path).GetComponent<GUIText>().text; }

	/// Moves the title cursor down from Continue by the given rows and presses and releases jump.
	public static void Choose(int row)
	{
		// Row 0 is Continue; the tests use rows 1, 2 and 3 for New Game, Options and Quit.
		for (int i = 0; i < row; i++) Scene.Press("key1down");
		Scene.Press("p1jump");
	}
}

/// The title menu, the save slots, new game and continue.
public class MenuTests
{
	static void SaveGame(int slot, int block, int deerType)
	{
		PlayerPrefs.SetInt("playerBlock" + slot, block);
		PlayerPrefs.SetInt("deerType" + slot, deerType);
	}

	[Fact]
	public void TheTitleMenuMovesByKeysAndPadAndActsOnRelease()
	{
		Host.Reset();
		// Build must set the time scale back to 1 even when it was left at 0.
		Time.timeScale = 0f;
		menuManager m = MainMenu.Build();
		Assert.Equal(1f, Time.timeScale);
		Input.SetAxis("p1vertical", 1f);
		Host.Run(0.1f);
		Input.SetAxis("p1vertical", 0f);
		Scene.Press("key1down");
		Scene.Press("key1jump");
		// After the pad and key moves the cursor is on New Game, and key1jump alone has not acted
		// on it.
		Assert.Equal(MainMenu.Lit, m.newGameButton.GetComponent<GUITexture>().color);
		Input.SetButton("p1jump", true);
		Host.Frame();
		// Holding jump dims the button, but the slots appear only once jump is released.
		Assert.Equal(0.25f, m.newGameButton.GetComponent<GUITexture>().color.a);
		Assert.False(MainMenu.Shown("Save 1"));
		Input.SetButton("p1jump", false);
		Host.Frame();
		Assert.True(MainMenu.Shown("Save 1") && MainMenu.Shown("Save 3") && MainMenu.Shown("title"));
		Assert.False(MainMenu.Shown("newGameButton"));
		Scene.NoErrors();
	}

	[Fact]
	public void ClickingTheContinueButtonShowsTheSlots()
	{
		Host.Reset();
		MainMenu.Build();
		Gui.Click(GameObject.Find("continueButton"));
		Assert.True(MainMenu.Shown("Save 2") && MainMenu.Shown("backButton"));
		Assert.False(MainMenu.Shown("continueButton"));
		Scene.NoErrors();
	}

	[Fact]
	public void EachSlotShowsItsSummaryOrEmpty()
	{
		Host.Reset();
		SaveGame(1, 12, 3);
		PlayerPrefs.SetInt("questNum1", 7);
		PlayerPrefs.SetInt("days1", 1);
		PlayerPrefs.SetInt("gameMode1", 1);
		SaveGame(3, 4, 5);
		PlayerPrefs.SetInt("choseHuman3", 1);
		menuManager m = MainMenu.Build();
		MainMenu.Choose(0);
		Assert.Equal("Save 1", MainMenu.Text("Save 1/saveNum"));
		Assert.Equal("Young Adult", MainMenu.Text("Save 1/growthText"));
		// The progress text comes from questNum1 being 7, and the picture is deerTextures[3]
		// because deerType1 is 3.
		Assert.Equal("46% 完成", MainMenu.Text("Save 1/progressText"));
		Assert.Equal("1 Day", MainMenu.Text("Save 1/dayText"));
		Assert.Equal("普通模式", MainMenu.Text("Save 1/gameTypeText"));
		Assert.Same(m.saveSlot1.GetComponent<saveInfoManager>().deerTextures[3], GameObject.Find("Save 1/deerImage").GetComponent<GUITexture>().texture);
		Assert.Equal("Empty", MainMenu.Text("Save 2/saveNum"));
		// Slot 3 has playerBlock and deerType saved and choseHuman3 set, yet it still reads Empty.
		Assert.Equal("Empty", MainMenu.Text("Save 3/saveNum"));
		Scene.NoErrors();
	}

	[Fact]
	public void ContinuingASavedSlotSetsItAndLoadsMainLevelThroughTheFader()
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		SaveGame(2, 6, 1);
		MainMenu.Build();
		MainMenu.Choose(0);
		// One step right moves from slot 1 to slot 2.
		Scene.Press("key1right");
		Scene.Press("p1jump");
		Assert.Equal(2, PlayerPrefs.GetInt("saveNum"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstTimeLoaded"));
		// The fader takes between 1.7 and 1.9 seconds before mainLevel loads.
		Host.Run(1.7f);
		Assert.Empty(loads);
		Host.Run(0.2f);
		Assert.Equal(new[] { "mainLevel" }, loads);
		Scene.NoErrors();
	}

	[Fact]
	public void ContinuingAnEmptySlotGoesOnToTheDifficultyChoice()
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		Scene.SaveFolder();
		MainMenu.Build();
		MainMenu.Choose(0);
		Gui.Click(GameObject.Find("Save 1"));
		Assert.True(MainMenu.Shown("normal") && MainMenu.Shown("hardcore"));
		Assert.False(MainMenu.Shown("Save 1"));
		Assert.Empty(loads);
		Gui.Click(GameObject.Find("normal"));
		// Choosing normal writes gameMode 1 for the chosen slot.
		Assert.Equal(1, PlayerPrefs.GetInt("gameMode1"));
		Host.Run(2f);
		Assert.Equal(new[] { "nightScene" }, loads);
		Scene.NoErrors();
	}

	[Fact]
	public void ANewGameInASlotResetsItsKeysWritesItsFileAndLoadsTheIntro()
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		string folder = Scene.SaveFolder();
		SaveGame(3, 9, 4);
		PlayerPrefs.SetInt("slot15Amount3", 7);
		PlayerPrefs.SetInt("bloomSet", 0);
		PlayerPrefs.SetInt("firstTimeLoaded", 1);
		MainMenu.Build();
		MainMenu.Choose(1);
		Scene.Press("key1right");
		Scene.Press("key1right");
		// Jump on slot 3 only opens the difficulty choice, so saveNum is not set yet.
		Scene.Press("p1jump");
		Assert.Equal(0, PlayerPrefs.GetInt("saveNum"));
		Scene.Press("key1down");
		// Down moves to the other difficulty, which writes gameMode3 0.
		Scene.Press("p1jump");
		Assert.Equal(0, PlayerPrefs.GetInt("gameMode3"));
		Assert.Equal(3, PlayerPrefs.GetInt("saveNum"));
		// The slot's own keys are reset to their starting values, while the global bloomSet keeps
		// its value of 0.
		Assert.Equal(-1, PlayerPrefs.GetInt("playerBlock3"));
		Assert.Equal(0, PlayerPrefs.GetInt("deerType3"));
		Assert.Equal(10, PlayerPrefs.GetInt("health3"));
		Assert.Equal(0, PlayerPrefs.GetInt("slot15Amount3"));
		Assert.Equal(0, PlayerPrefs.GetInt("bloomSet"));
		string[] lines = File.ReadAllLines(Path.Combine(folder, "SaveData3.xml"));
		// The new SaveData3.xml holds three lines, and the first names the starting save object.
		Assert.Equal(3, lines.Length);
		Assert.StartsWith("<0><type>orchard-save-large01(Clone)</type>", lines[0]);
		Host.Run(2f);
		Assert.Equal(new[] { "nightScene" }, loads);
		Scene.NoErrors();
	}

	[Fact]
	public void EscapeOrPowerBacksOutOfTheSlotAndDifficultyScreens()
	{
		Host.Reset();
		MainMenu.Build();
		MainMenu.Choose(0);
		// Escape leaves the slot screen and shows the title buttons again.
		Gui.TapKey(KeyCode.Escape);
		Assert.False(MainMenu.Shown("Save 1"));
		Assert.True(MainMenu.Shown("continueButton") && MainMenu.Shown("quitButton"));
		MainMenu.Choose(1);
		Scene.Press("p1jump");
		Assert.True(MainMenu.Shown("hardcore"));
		// A single power press backs out of the difficulty choice past the slots, straight to the
		// title.
		Scene.Press("p1power");
		Assert.False(MainMenu.Shown("hardcore") || MainMenu.Shown("Save 1"));
		Assert.True(MainMenu.Shown("continueButton"));
		Scene.NoErrors();
	}

	[Fact]
	public void TheOptionsItemOpensTheOptionsAndHidesTheMenuAndTitle()
	{
		Host.Reset();
		MainMenu.Build();
		MainMenu.Choose(2);
		Assert.True(MainMenu.Shown("options") && MainMenu.Shown("options/bloomBox") && MainMenu.Shown("options/back"));
		Assert.False(MainMenu.Shown("optionsButton") || MainMenu.Shown("title"));
		// Opening the options leaves sunshaftSet at 1.
		Assert.Equal(1, PlayerPrefs.GetInt("sunshaftSet"));
		Scene.NoErrors();
	}

	[Fact]
	public void TheQuitItemOrTheMenuKeyQuits()
	{
		Host.Reset();
		MainMenu.Build();
		MainMenu.Choose(3);
		Assert.True(Application.isQuitting);
		// Resetting the host clears the quit flag, so the Menu key is tested on its own.
		Host.Reset();
		MainMenu.Build();
		Assert.False(Application.isQuitting);
		Gui.TapKey(KeyCode.Menu);
		Assert.True(Application.isQuitting);
	}
}
