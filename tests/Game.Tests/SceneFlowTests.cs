/*
 * Builds the GUI objects, saves and timed input for the boot, cutscene, fader and ending-choice
 * tests, then runs the host clock in steps to check when each script loads a level, changes prefs
 * or save files, or swaps cameras and sprites. Gui places GUITexture objects in viewport space and
 * clicks them through Scene.Click. SceneFlowTests adds each script under test with Add and reads
 * loads from the list Scene.Loads returns. Many timings come in pairs, a run just short of a
 * threshold and a short run past it, pinning each step to a narrow window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// Screen objects and input for the menu, options and cutscene tests: GUI elements placed in
/// viewport space with a clickable pixelInset, taps and clicks as the player gives them.
internal static class Gui
{
	/// <summary>
	/// The position holds a viewport point, so x and y run from 0 to 1 across the screen; the
	/// scripts are added after the GUITexture.
	/// </summary>
	public static GameObject Make(string name, float x, float y, params Type[] scripts)
	{
		GameObject go = Scene.Make(name, typeof(GUITexture));
		foreach (Type t in scripts) go.AddComponent(t);
		go.transform.position = new Vector3(x, y, 0f);
		// An 80 by 30 pixel box centred on the position, so a click at the position itself lands
		// 40 pixels in from each side and 15 from top and bottom.
		go.GetComponent<GUITexture>().pixelInset = new Rect(-40f, -15f, 80f, 30f);
		return go;
	}

	public static GameObject Fader(string name, params Type[] scripts)
	{
		GameObject go = Make(name, 0.5f, 0.5f, scripts);
		// Zero inset and fully transparent black, so the fader starts invisible.
		go.GetComponent<GUITexture>().pixelInset = new Rect(0f, 0f, 0f, 0f);
		go.GetComponent<GUITexture>().color = new Color(0f, 0f, 0f, 0f);
		return go;
	}

	public static GUIText Text(GameObject parent, string name)
	{
		GUIText text = Scene.Child(parent, name, typeof(GUIText)).GetComponent<GUIText>();
		return text;
	}

	/// <summary>
	/// Key down for one frame and up for the next, as Scene.Press does for named buttons.
	/// </summary>
	public static void TapKey(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Frame();
		Input.SetKey(key, false);
		Host.Frame();
	}

	/// <summary>
	/// Scene.Click reads the transform position as a viewport point, so this hits the centre of the
	/// inset set in Make.
	/// </summary>
	public static void Click(GameObject target)
	{
		Scene.Click(target.transform.position.x, target.transform.position.y);
	}
}

/// Boot, cutscenes, the ending choice and the scene changes between them.
public class SceneFlowTests
{
	/// <summary>
	/// T is added after the other components, so it sits beside them from the start.
	/// </summary>
	static T Add<T>(string name, params Type[] others) where T : Component
	{
		GameObject go = Scene.Make(name, others);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Steps in 1/60 of a second and returns as soon as the main texture leaves the one it started
	/// on; 0.5 seconds gives about 30 frames.
	/// </summary>
	static bool Changes(Renderer r, float seconds)
	{
		Texture was = r.material.mainTexture;
		for (float t = 0f; t < seconds; t += 1f / 60f)
		{
			Host.Frame();
			if (r.material.mainTexture != was) return true;
		}
		return false;
	}

	[Fact]
	public void TheIdleCursorHidesAfterThreeSecondsAndShowsOnMotionAcrossLoads()
	{
		Host.Reset();
		Scene.Make("mouse", typeof(mouseManager));
		// The cursor should still show at 2.9 seconds idle and be hidden by 3.1, with a level load
		// in between that the mouse object must survive.
		Host.Run(2.9f);
		Assert.True(Cursor.visible);
		Application.LoadLevel("mainMenu");
		Host.Run(0.2f);
		Assert.False(Cursor.visible);
		Input.SetAxis("mousex", 0.3f);
		Host.Frame();
		Input.SetAxis("mousex", 0f);
		Assert.True(Cursor.visible);
		Assert.NotNull(GameObject.Find("mouse"));
		Scene.NoErrors();
	}

	[Fact]
	public void TheMenuFaderDarkensThenLoadsTheLevelItWasGiven()
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		GameObject fader = Gui.Fader("fader", typeof(fadeThenLoad));
		// One frame lets fadeThenLoad start before the message; the load is expected between 1.7
		// and 1.9 seconds after it.
		Host.Frame();
		fader.SendMessage("fadeToLoad", "nightScene");
		Host.Run(1.7f);
		Assert.Empty(loads);
		Host.Run(0.2f);
		Assert.Equal(new[] { "nightScene" }, loads);
		Scene.NoErrors();
	}

	[Fact]
	public void ACutsceneEndsAfterItsDelayOrAtOnceOnAClickAndLoadsItsNextScene()
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		cutsceneEnd intro = Gui.Fader("fader", typeof(cutsceneEnd)).GetComponent<cutsceneEnd>();
		// Even with a delay of 2, no load is expected at 4.9 seconds, only by 5.1.
		intro.delay = 2f;
		intro.loadScene = "mainLevel";
		Host.Run(4.9f);
		Assert.Empty(loads);
		Host.Run(0.2f);
		Assert.Equal(new[] { "mainLevel" }, loads);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

		cutsceneEnd prophecy = Gui.Fader("fader", typeof(cutsceneEnd)).GetComponent<cutsceneEnd>();
		prophecy.loadScene = "choice";
		Host.Run(1f);
		// Clicked after one second, this cutscene should load its scene within 3.1 seconds; loads
		// keeps both names in order.
		Gui.Click(prophecy.gameObject);
		Host.Run(3.1f);
		Assert.Equal(new[] { "mainLevel", "choice" }, loads);
		Scene.NoErrors();
	}

	[Fact]
	public void ACameraCutCutsceneSwitchesCamerasThroughTheFader()
	{
		Host.Reset();
		GameObject[] cams = { Scene.Make("cam1", typeof(Camera), typeof(Animation)), Scene.Make("cam2", typeof(Camera), typeof(Animation)) };
		cameraSwitch cut = Add<cameraSwitch>("cuts");
		cut.cameras = cams;
		cut.fader = Gui.Fader("fader").GetComponent<GUITexture>();
		cut.cameraSetup = new[] { new Vector2(1f, 2f), new Vector2(2f, 3f) };
		Host.Frame();
		Assert.True(cams[0].GetComponent<Camera>().enabled && cams[0].GetComponent<Animation>().isPlaying);
		Assert.False(cams[1].GetComponent<Camera>().enabled);
		// By 2.9 seconds the fader passes alpha 0.4 while the first camera still shows; by 3.1 the
		// second camera is on and playing.
		Host.Run(2.9f);
		Assert.True(cut.fader.color.a > 0.4f);
		Assert.True(cams[0].GetComponent<Camera>().enabled);
		Host.Run(0.2f);
		Assert.False(cams[0].GetComponent<Camera>().enabled);
		Assert.True(cams[1].GetComponent<Camera>().enabled && cams[1].GetComponent<Animation>().isPlaying);
		Scene.NoErrors();
	}

	[Fact]
	public void AOneShotSpriteAnimationPausesTheLoopingOnesBelowItUntilItEnds()
	{
		Host.Reset();
		Texture[] shot = { new Texture(), new Texture(), new Texture() };
		cutsceneAnimator mama = Add<cutsceneAnimator>("mama", typeof(Renderer));
		mama.frames = shot;
		mama.delay = 1f;
		GameObject grass = Scene.Child(mama.gameObject, "grass", typeof(Renderer), typeof(cutsceneAnimator));
		grass.GetComponent<cutsceneAnimator>().frames = Scene.Textures(2);
		grass.GetComponent<cutsceneAnimator>().loop = true;
		Renderer sway = grass.GetComponent<Renderer>();
		// The looping grass changes at first, holds still while mama's one-shot runs, then changes
		// again once mama stops on its last frame and disables itself.
		Assert.True(Changes(sway, 0.5f));
		Host.Run(1f);
		Assert.False(Changes(sway, 0.3f));
		Host.Run(0.2f);
		Assert.Same(shot[2], mama.GetComponent<Renderer>().material.mainTexture);
		Assert.False(mama.enabled);
		Assert.True(Changes(sway, 0.3f));
		Scene.NoErrors();
	}

	[Fact]
	public void TimedHelpersShowHideActivateAndFadeAfterTheirDelays()
	{
		Host.Reset();
		Renderer shown = Add<delayActivate>("shown", typeof(Renderer)).GetComponent<Renderer>();
		GameObject target = new GameObject("target");
		target.SetActive(false);
		Add<delaySetActive>("activator").objectToActivate = target;
		GameObject fading = Add<delayFade>("fading", typeof(Renderer)).gameObject;
		delayFade held = Add<delayFade>("held", typeof(Renderer));
		held.waitForMessage = true;
		held.completeDestroy = false;
		Host.Frame();
		Assert.False(shown.enabled);
		Host.Run(1.1f);
		Assert.True(shown.enabled);
		Assert.True(target.activeSelf);
		Host.Run(3f);
		// Compared with == because a destroyed UnityEngine object reads as null only through that
		// operator.
		Assert.True(fading == null);
		Assert.True(held.GetComponent<Renderer>().enabled);
		// With completeDestroy off, held should end with its renderer and itself disabled while
		// the object stays.
		held.SendMessage("doCustomFade");
		Host.Run(2.1f);
		Assert.False(held.GetComponent<Renderer>().enabled);
		Assert.False(held.enabled);
		Assert.NotNull(GameObject.Find("held"));
		Scene.NoErrors();
	}

	[Fact]
	public void TheBirthLightRaySpawnsOneAndAHalfSecondsAfterItsSpawner()
	{
		Host.Reset();
		lightrayspawner mama = Add<lightrayspawner>("mama");
		mama.lightray = Scene.Prefab("lightray");
		// Set before any frame runs; the clone is expected between 1.4 and 1.6 seconds, at this
		// spot.
		mama.transform.position = new Vector3(5f, 2f, 0f);
		Host.Run(1.4f);
		Assert.Null(GameObject.Find("lightray(Clone)"));
		Host.Run(0.2f);
		Assert.Equal(new Vector3(5f, 2f, 0f), GameObject.Find("lightray(Clone)").transform.position);
		Scene.NoErrors();
	}

	[Fact]
	public void TheDeerGodInterludeFadesAndLoadsItsLevelAndAJumpSkipsTheWait()
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		Time.timeScale = 0f;
		Gui.Fader("fader", typeof(deerGodFader)).GetComponent<deerGodFader>().delayTime = 10f;
		// Time starts stopped; by 5.1 seconds timeScale should be 1 and nothing loaded, though
		// delayTime is 10, and a jump then brings mainLevel within 2.6 seconds.
		Host.Run(5.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(loads);
		Scene.Press("p1jump");
		Host.Run(2.6f);
		Assert.Equal(new[] { "mainLevel" }, loads);
		Scene.NoErrors();
	}

	[Fact]
	public void TheInterludeIgnoresASkipDuringItsFadeInAndLeavesAfterItsWaitUnskipped()
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		Gui.Fader("fader", typeof(deerGodFader));
		Host.Run(1f);
		// A jump during the fade-in is ignored; mainLevel is expected just after 6.5 and by 7.1
		// seconds of running.
		Scene.Press("p1jump");
		Host.Run(5.5f);
		Assert.Empty(loads);
		Host.Run(0.6f);
		Assert.Equal(new[] { "mainLevel" }, loads);
	}

	[Fact]
	public void TheReturnDeerSceneResetsTheReincarnationTypeAndLoadsMainLevel()
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		PlayerPrefs.SetInt("saveNum", 2);
		PlayerPrefs.SetInt("reincarnationType2", 3);
		Scene.Make("loader", typeof(returnDeerLoader));
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("reincarnationType2"));
		Assert.Equal(new[] { "mainLevel" }, loads);
		Scene.NoErrors();
	}

	// mainLevel's fader under GUI, and the terrain with its save file when asked for.
	static GameObject MainLevelFader(int slot, bool terrain)
	{
		PlayerPrefs.SetInt("saveNum", slot);
		if (terrain)
		{
			// Application.persistentDataPath now points at a fresh folder; the file holds three
			// entries, at x 0, 37 and 74.
			string folder = Scene.SaveFolder();
			File.WriteAllText(Path.Combine(folder, "SaveData" + slot + ".xml"),
				"<0><type>orchard-save-large01(Clone)</type><x>0</x><y>0</y><z>0</z></0>\n" +
				"<1><type>orchard-lesscommon-large01(Clone)</type><x>37</x><y>0</y><z>0</z></1>\n" +
				"<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>");
			PlayerPrefs.SetInt("playerBlock" + slot, 1);
			PlayerPrefs.SetInt("saveBlock" + slot, 1);
			Scene.Child(Scene.Make("GUI"), "Inventory", typeof(inventoryManager));
			GameObject main = Scene.Child(Scene.Make("Generators"), "MainTerrain", typeof(xmlManager), typeof(mainTerrain));
			mainTerrain t = main.GetComponent<mainTerrain>();
			// All seven biome arrays share one empty array.
			t.orchardTerrain = t.cliffTerrain = t.swampTerrain = t.snowTerrain = t.caveTerrain = t.desertTerrain = t.jungleTerrain = new GameObject[0];
			t.terrain = Scene.Make("Terrain");
		}
		// With terrain, the GUI made for the inventory is reused, so Fader sits beside Inventory.
		GameObject gui = GameObject.Find("GUI") ?? Scene.Make("GUI");
		GameObject fader = Scene.Child(gui, "Fader", typeof(GUITexture), typeof(sceneFader));
		// Four seconds for the fade-in; the theory expects alpha at or under 0 by then.
		Host.Run(4f);
		return fader;
	}

	[Theory]
	[InlineData("doFade", "deathScene")]
	[InlineData("doPunishFade", "punish")]
	[InlineData("deerReturnFade", "returnDeer")]
	public void TheMainLevelFaderLeavesForTheSceneOfItsFlag(string flag, string level)
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		GameObject fader = MainLevelFader(1, false);
		Assert.True(fader.GetComponent<GUITexture>().color.a <= 0f);
		fader.SendMessage(flag);
		// Each flag should lead to its level between 4.4 and 4.6 seconds after the message.
		Host.Run(4.4f);
		Assert.Empty(loads);
		Host.Run(0.2f);
		Assert.Equal(new[] { level }, loads);
		Scene.NoErrors();
	}

	[Fact]
	public void TheDeleteFadeWipesTheSlotKeepsTheSettingsAndGoesToTheMenu()
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		PlayerPrefs.SetInt("deerType2", 4);
		PlayerPrefs.SetInt("bloomSet", 1);
		GameObject fader = MainLevelFader(2, true);
		fader.SendMessage("doDeleteFade");
		Host.Run(4.6f);
		Assert.Equal(new[] { "mainMenu" }, loads);
		Assert.Equal(0, PlayerPrefs.GetInt("deerType2"));
		Assert.Equal(-1, PlayerPrefs.GetInt("playerBlock2"));
		Assert.Equal(1, PlayerPrefs.GetInt("bloomSet"));
		// The first line should now name orchard-elder01, which none of the three written entries
		// do, while the slot's keys are wiped and bloomSet keeps 1.
		Assert.Contains("orchard-elder01", File.ReadAllLines(Path.Combine(Application.persistentDataPath, "SaveData2.xml"))[0]);
		Scene.NoErrors();
	}

	[Fact]
	public void TheEndFadeSavesTheGameAndGoesToTheProphecy()
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		PlayerPrefs.SetInt("gameMode3", 1);
		PlayerPrefs.SetFloat("playerX3", 412f);
		GameObject fader = MainLevelFader(3, true);
		// A fourth entry, at x 111, that must reach SaveData3.xml by the end fade, along with
		// saveX3 copied from playerX3.
		GameObject.Find("Generators/MainTerrain").SendMessage("CreateXML", "<3><type>orchard-common-large01(Clone)</type><x>111</x><y>0</y><z>0</z></3>");
		fader.SendMessage("doEndFade");
		Host.Run(4.6f);
		Assert.Equal(new[] { "prophecy" }, loads);
		Assert.Equal(412f, PlayerPrefs.GetFloat("saveX3"));
		Assert.Contains("<3>", File.ReadAllText(Path.Combine(Application.persistentDataPath, "SaveData3.xml")));
		Scene.NoErrors();
	}

	[Fact]
	public void TheProphecyTextScrollsUpward()
	{
		Host.Reset();
		GUIText text = Add<prophecyText>("prophecy", typeof(GUIText)).GetComponent<GUIText>();
		Host.Run(7f);
		Assert.Contains("A human is transformed", text.text);
		// The text should have risen to y 0.5, checked to two decimal places.
		Assert.Equal(0.5f, text.transform.position.y, 2);
		Scene.NoErrors();
	}

	[Fact]
	public void TheCreditsShow()
	{
		Host.Reset();
		GUIText text = Add<creditsText>("credits", typeof(GUIText)).GetComponent<GUIText>();
		Host.Frame();
		Assert.StartsWith("Programming:", text.text);
		Scene.NoErrors();
	}

	// The choice scene: two blocks, the human, the camera, the fader and a mouse choice each side.
	static choiceManager Choice()
	{
		PlayerPrefs.SetInt("saveNum", 2);
		choiceManager choice = Add<choiceManager>("choice");
		choice.deerBlock = Scene.Make("deerBlock", typeof(Renderer));
		choice.humanBlock = Scene.Make("humanBlock", typeof(Renderer));
		// Deer block left at x -5, human block right at x 5.
		choice.deerBlock.transform.position = new Vector3(-5f, 0f, 0f);
		choice.humanBlock.transform.position = new Vector3(5f, 0f, 0f);
		choice.human = Scene.Make("human", typeof(Renderer), typeof(delayFade));
		choice.human.GetComponent<delayFade>().waitForMessage = true;
		choice.cam = Scene.Make("camera", typeof(Camera), typeof(chooseCamera));
		choice.cam.GetComponent<chooseCamera>().deerBlock = choice.deerBlock;
		choice.cam.GetComponent<chooseCamera>().humanBlock = choice.humanBlock;
		choice.fader = Gui.Fader("fader", typeof(chooseFader));
		// Parented to choice so they can be found by path; deerSide sits left at 0.3, humanSide
		// right at 0.7.
		Gui.Make("deerSide", 0.3f, 0.5f, typeof(chooseMouse)).transform.parent = choice.transform;
		Gui.Make("humanSide", 0.7f, 0.5f, typeof(chooseMouse)).transform.parent = choice.transform;
		GameObject.Find("choice/deerSide").GetComponent<chooseMouse>().chooseDeer = true;
		GameObject.Find("choice/humanSide").GetComponent<chooseMouse>().chooseHuman = true;
		return choice;
	}

	[Fact]
	public void StayingADeerByKeysFinishesTheGameAndReturnsToMainLevel()
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		choiceManager choice = Choice();
		// After the eight-second wait, key1left picks the deer and p1jump confirms; the slot's
		// prefs are expected set at once, before any further run.
		Host.Run(8.1f);
		Scene.Press("key1left");
		Scene.Press("p1jump");
		Assert.Equal(5, PlayerPrefs.GetInt("deerType2"));
		Assert.Equal(1, PlayerPrefs.GetInt("gameFinished2"));
		Host.Run(4.6f);
		Assert.Equal(new[] { "mainLevel" }, loads);
		// The camera should end within 5 units of a point 6 units back along z from the deer
		// block.
		Assert.True(Vector3.Distance(choice.cam.transform.position, new Vector3(-5f, 0f, -6f)) < 5f);
		Scene.NoErrors();
	}

	[Fact]
	public void BecomingHumanByMouseMarksTheSlotAndGoesToTheGrave()
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		Choice();
		Host.Run(8.1f);
		// A single click on the right side sets chooseHuman at once; the slot marks and the
		// endgrave load follow within 4.6 seconds.
		Gui.Click(GameObject.Find("choice/humanSide"));
		Assert.Equal(1, PlayerPrefs.GetInt("chooseHuman"));
		Host.Run(4.6f);
		Assert.Equal(1, PlayerPrefs.GetInt("choseHuman2"));
		Assert.Equal(0, PlayerPrefs.GetInt("gameFinished2"));
		Assert.Equal(new[] { "endgrave" }, loads);
		Scene.NoErrors();
	}

	[Fact]
	public void TheChoiceWaitsEightSecondsAndConfirmNeedsASidePickedByPadOrKeys()
	{
		Host.Reset();
		List<string> loads = Scene.Loads();
		Choice();
		// A pick and confirm at one second fall inside the wait, and a confirm at 8.1 seconds with
		// no new pick should lead nowhere.
		Host.Run(1f);
		Scene.Press("key1right");
		Scene.Press("p1jump");
		Host.Run(7.1f);
		Scene.Press("p1jump");
		Host.Run(5f);
		Assert.Empty(loads);
		// One frame of the pad axis at 1 picks the right side, then key1skill confirms.
		Input.SetAxis("p1horizontal", 1f);
		Host.Frame();
		Input.SetAxis("p1horizontal", 0f);
		Scene.Press("key1skill");
		Host.Run(4.6f);
		Assert.Equal(new[] { "endgrave" }, loads);
	}
}
