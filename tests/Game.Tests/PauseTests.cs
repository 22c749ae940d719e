/*
 * Tests pauseManager inside the level that TerrainTests builds. Escape, p1start and the other
 * inputs toggle Time.timeScale between 1 and 0. Pausing copies the player's position and block
 * into the save keys and rewrites the save file. The resume, menu and quit textures act through
 * their pauseButtons. Press gives each input one frame down and one frame up, so a toggle sees a
 * single press.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// Pause: pauseManager under GUI, with its pauseButtons.
public class PauseTests
{
	// mainLevel's save file and terrain, and GUI/pause with its four textures; the resume, menu
	// and quit textures are the clickable pauseButtons, stacked down the middle of the screen.
	static pauseManager Layout(string path)
	{
		TerrainTests.Level(TerrainTests.Orchard());
		pauseManager pause = Scene.Child(GameObject.Find("GUI"), "pause", typeof(pauseManager)).GetComponent<pauseManager>();
		// The buttons stack at screen y 0.6, 0.4 and 0.2 in the order resume, menu, quit. The 100
		// by 40 pixel inset is centred on each, so a click at (0.5, y) lands inside.
		pause.resume = Button(pause, "resume", 0.6f).GetComponent<GUITexture>();
		pause.menu = Button(pause, "menu", 0.4f).GetComponent<GUITexture>();
		pause.quit = Button(pause, "quit", 0.2f).GetComponent<GUITexture>();
		pause.darken = Scene.Child(pause.gameObject, "darken", typeof(GUITexture)).GetComponent<GUITexture>();
		pause.resume.GetComponent<pauseButtons>().isResume = true;
		pause.menu.GetComponent<pauseButtons>().isMenu = true;
		pause.quit.GetComponent<pauseButtons>().isQuit = true;
		Host.Run(0.3f);
		// The save file is deleted after setup, so any later contents can only come from the
		// pause.
		File.Delete(path);
		return pause;
	}

	static GameObject Button(pauseManager pause, string name, float y)
	{
		GameObject b = Scene.Child(pause.gameObject, name, typeof(GUITexture), typeof(pauseButtons));
		b.transform.position = new Vector3(0.5f, y, 0);
		b.GetComponent<GUITexture>().pixelInset = new Rect(-50, -20, 100, 40);
		return b;
	}

	static void Press(Action<bool> set)
	{
		set(true);
		Host.Frame();
		set(false);
		Host.Frame();
	}

	static string Slot()
	{
		string path = TerrainTests.SaveFile(14);
		// Both the player block and the save block of slot 1 start at 10.
		PlayerPrefs.SetInt("playerBlock1", 10);
		PlayerPrefs.SetInt("saveBlock1", 10);
		return path;
	}

	[Fact]
	public void EscapeStopsTimeSavesThePositionAndTheTerrainAndShowsThePause()
	{
		Host.Reset();
		string path = Slot();
		PlayerPrefs.SetInt("gameMode1", 1);
		pauseManager pause = Layout(path);
		PlayerPrefs.SetFloat("playerX1", 420);
		PlayerPrefs.SetInt("playerBlock1", 11);
		// Pausing copies playerX1 to saveX1 and playerBlock1 to saveBlock1, and writes the terrain
		// back to the file.
		Press(down => Input.SetKey(KeyCode.Escape, down));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(420f, PlayerPrefs.GetFloat("saveX1"));
		Assert.Equal(11, PlayerPrefs.GetInt("saveBlock1"));
		Assert.Contains("<13><type>orchard-common-large02(Clone)</type>", File.ReadAllText(path));
		Assert.True(pause.resume.enabled && pause.menu.enabled && pause.darken.enabled);
		Scene.NoErrors();
	}

	[Fact]
	public void ThePadResumesAndTheKeysChooseTheMenu()
	{
		Host.Reset();
		pauseManager pause = Layout(Slot());
		Press(down => Input.SetKey("p", down));
		Press(down => Input.SetButton("p1power", down));
		// After the p key and then p1power the game runs at normal speed with the resume texture
		// hidden.
		Assert.Equal(1f, Time.timeScale);
		Assert.False(pause.resume.enabled);
		Press(down => Input.SetButton("p1start", down));
		Assert.Equal(0f, Time.timeScale);
		// key1down moves the highlight from resume to menu, and Return chooses it, which loads
		// mainMenu.
		Press(down => Input.SetButton("key1down", down));
		Press(down => Input.SetKey(KeyCode.Return, down));
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Scene.NoErrors();
	}

	[Fact]
	public void ClickingThePauseButtonsResumesOrGoesToTheMenu()
	{
		Host.Reset();
		pauseManager pause = Layout(Slot());
		Press(down => Input.SetKey(KeyCode.Escape, down));
		Scene.Click(0.5f, 0.6f);
		// A click on the resume texture at y 0.6 unpauses and hides the menu texture.
		Assert.Equal(1f, Time.timeScale);
		Assert.False(pause.menu.enabled);
		Press(down => Input.SetKey(KeyCode.Escape, down));
		// The quit texture stays hidden while paused, so nothing there takes the click.
		Scene.Click(0.5f, 0.2f);
		Assert.False(Application.isQuitting);
		Scene.Click(0.5f, 0.4f);
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Scene.NoErrors();
	}
}
