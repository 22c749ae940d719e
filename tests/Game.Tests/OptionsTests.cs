/*
 * Drives the options menu and the settings scripts through PlayerPrefs. Tests open the options
 * from the main menu, move the highlight with key1down and confirm with p1jump or key1skill, or
 * click the check boxes. They then read the saved keys and the Main Camera's effect components.
 * For the camera effects a saved 0 means on and 1 means off. volumeSet runs from -0.225 to 0.225,
 * and AudioListener.volume maps that range linearly onto 0 to 1. settingsManager, checkController
 * and platformActivate are built on their own and checked after one frame.
 */
using UnityEngine;
using Xunit;

/// The options panel, the camera that applies the saved settings, and the input and platform
/// switches.
public class OptionsTests
{
	// The main menu with the options opened from its Options item.
	static optionsManager Open()
	{
		MainMenu.Build();
		// Menu item 2 opens the options; the panel is then looked up by the name "options".
		MainMenu.Choose(2);
		return GameObject.Find("options").GetComponent<optionsManager>();
	}

	static void Down(int rows)
	{
		// Each press moves the highlight down one row. Counted from the top, the tests use
		// sunshafts at row 0, vignette at 2, the touch pair at 3, volume at 6 and back at 7.
		for (int i = 0; i < rows; i++) Scene.Press("key1down");
	}

	static bool Effect<T>() where T : Behaviour { return GameObject.Find("Main Camera").GetComponent<T>().enabled; }

	[Fact]
	public void TheFirstRunTurnsTheEffectsOffAndTheVolumeUp()
	{
		Host.Reset();
		optionsManager o = MainMenu.Options();
		// With firstTimeLoaded unset, the first frame writes the defaults: every listed key
		// becomes 1 and the volume becomes 0.225, the top of its range.
		Host.Frame();
		foreach (string key in new[] { "dofSet", "bloomSet", "sunshaftSet", "contrastSet", "vignetteSet", "grainSet", "swipeSet", "buttonSet" })
			Assert.Equal(1, PlayerPrefs.GetInt(key));
		Assert.Equal(0.225f, PlayerPrefs.GetFloat("volumeSet"));
		Assert.Same(o.checkOff, o.sunshaftBox.texture);
		Assert.Same(o.checkOn, o.buttonBox.texture);
		// The panel's texture and the bloom box stay hidden until the options are opened from the
		// menu.
		Assert.False(o.GetComponent<GUITexture>().enabled || o.bloomBox.enabled);
		Scene.NoErrors();
	}

	[Fact]
	public void TogglingEffectsAndHintsByKeysOrClicksSavesThemAndUpdatesTheCamera()
	{
		Host.Reset();
		optionsManager o = Open();
		Assert.False(Effect<SunShafts>() || Effect<FastBloom>());
		// p1jump on row 0 flips sunshaftSet from 1 to 0 and turns SunShafts on at once.
		Scene.Press("p1jump");
		Assert.Equal(0, PlayerPrefs.GetInt("sunshaftSet"));
		Assert.True(Effect<SunShafts>());
		Gui.Click(o.bloomBox.gameObject);
		Assert.Equal(0, PlayerPrefs.GetInt("bloomSet"));
		Assert.Same(o.checkOn, o.bloomBox.texture);
		Assert.True(Effect<FastBloom>());
		Down(2);
		// key1skill confirms a row just as p1jump does.
		Scene.Press("key1skill");
		Assert.Equal(0, PlayerPrefs.GetInt("vignetteSet"));
		Assert.True(Effect<ScreenOverlay>());
		Gui.Click(o.tutorialBox.gameObject);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialSet"));
		Scene.NoErrors();
	}

	[Fact]
	public void SwipeAndButtonTouchSkillsAreARadioPair()
	{
		Host.Reset();
		optionsManager o = Open();
		Down(3);
		// Confirming row 3 leaves swipeSet and buttonSet both at 0 with the swipe box checked. Two
		// clicks on the button box then set both to 1 and uncheck the swipe box.
		Scene.Press("p1jump");
		Assert.Equal(0, PlayerPrefs.GetInt("swipeSet"));
		Assert.Equal(0, PlayerPrefs.GetInt("buttonSet"));
		Assert.Same(o.checkOn, o.swipeBox.texture);
		Gui.Click(o.buttonBox.gameObject);
		Gui.Click(o.buttonBox.gameObject);
		Assert.Equal(1, PlayerPrefs.GetInt("swipeSet"));
		Assert.Equal(1, PlayerPrefs.GetInt("buttonSet"));
		Assert.Same(o.checkOff, o.swipeBox.texture);
		Scene.NoErrors();
	}

	[Fact]
	public void TheVolumeStepsByKeysStopsAtItsEndAndFollowsTheDraggedKnob()
	{
		Host.Reset();
		optionsManager o = Open();
		Down(6);
		// At 0.225 the value is already at its upper end, so key1right leaves it unchanged.
		Scene.Press("key1right");
		Assert.Equal(0.225f, PlayerPrefs.GetFloat("volumeSet"));
		Scene.Press("key1left");
		Input.SetAxis("p1horizontal", -1f);
		Host.Run(0.1f);
		Input.SetAxis("p1horizontal", 0f);
		// key1left plus the stick held left for 0.1 seconds lower the value by 0.09 to 0.135. The
		// listener follows: (0.135 + 0.225) / 0.45 = 0.8.
		Assert.Equal(0.135f, PlayerPrefs.GetFloat("volumeSet"), 3);
		Assert.Equal(0.8f, AudioListener.volume, 3);
		// The knob's world x is 0.5 plus half the value, so at 0.135 it sits at 0.5675 of the
		// screen width; the mouse is pressed there to grab it.
		Input.SetMouse(new Vector3((0.5f + 0.0675f) * Screen.width, 0.2f * Screen.height, 0f));
		Host.Frame();
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouse(new Vector3(0.1f * Screen.width, 0.2f * Screen.height, 0f));
		Host.Run(0.05f);
		Input.SetMouseButton(0, false);
		Host.Frame();
		// Dragging to 0.1 of the width goes past the left end. The knob stops at 0.5 - 0.225 / 2 =
		// 0.3875, with the value at -0.225 and the listener at 0.
		Assert.Equal(0.3875f, o.volumeSlider.transform.position.x, 4);
		Assert.Equal(-0.225f, PlayerPrefs.GetFloat("volumeSet"), 4);
		Assert.Equal(0f, AudioListener.volume, 4);
		Scene.NoErrors();
	}

	[Fact]
	public void LeavingTheOptionsByTheBackRowOrButtonReturnsToTheMenu()
	{
		Host.Reset();
		optionsManager o = Open();
		Down(7);
		Scene.Press("p1jump");
		Host.Run(0.1f);
		// Confirming the back row hides the panel and the back button and shows the main menu
		// items again.
		Assert.False(o.GetComponent<GUITexture>().enabled || o.back.enabled);
		Assert.True(MainMenu.Shown("continueButton") && MainMenu.Shown("title"));
		Gui.Click(GameObject.Find("optionsButton"));
		Assert.True(o.back.enabled);
		Gui.Click(o.back.gameObject);
		Host.Run(0.1f);
		Assert.False(o.back.enabled);
		Assert.True(MainMenu.Shown("optionsButton"));
		Scene.NoErrors();
	}

	[Fact]
	public void ASceneCameraAppliesTheSavedEffectsShadowsAndVolume()
	{
		Host.Reset();
		PlayerPrefs.SetInt("bloomSet", 1);
		PlayerPrefs.SetInt("grainSet", 1);
		PlayerPrefs.SetFloat("volumeSet", -0.225f);
		QualitySettings.level = 3;
		Scene.Make("Main Camera", typeof(settingsManager), typeof(DepthOfFieldScatter), typeof(FastBloom),
			typeof(SunShafts), typeof(ContrastStretchEffect), typeof(ScreenOverlay), typeof(NoiseAndGrain));
		// One frame lets settingsManager read PlayerPrefs. Bloom and grain, saved as 1, are off;
		// the other effects read the default 0 and are on. Volume -0.225 gives 0, and quality
		// level 3 gives a shadow distance of 40.
		Host.Frame();
		Assert.False(Effect<FastBloom>() || Effect<NoiseAndGrain>());
		Assert.True(Effect<DepthOfFieldScatter>() && Effect<SunShafts>() && Effect<ContrastStretchEffect>() && Effect<ScreenOverlay>());
		Assert.Equal(40f, QualitySettings.shadowDistance);
		Assert.Equal(0f, AudioListener.volume);
		Scene.NoErrors();
	}

	[Fact]
	public void KeyboardOrPadIsRemembered()
	{
		Host.Reset();
		Scene.Make("controls", typeof(checkController));
		Input.SetAxis("p1horizontal", 0.2f);
		Host.Frame();
		// An axis of 0.2 is saved to usingController as 0 (keyboard), and -0.5 as 1 (pad).
		Assert.Equal(0, PlayerPrefs.GetInt("usingController"));
		Input.SetAxis("p1horizontal", -0.5f);
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("usingController"));
		Input.SetAxis("p1horizontal", 0f);
		// The axis is zeroed before the load so the new checkController sees only the key press.
		Application.LoadLevel("mainLevel");
		Host.Frame();
		Scene.Make("controls", typeof(checkController));
		Scene.Press("key1right");
		Assert.Equal(0, PlayerPrefs.GetInt("usingController"));
		Scene.NoErrors();
	}

	[Fact]
	public void MobileOnlyObjectsAreRemovedUnlessMarkedForAndroid()
	{
		Host.Reset();
		GameObject stick = Scene.Make("joystickouter", typeof(platformActivate));
		GameObject android = Scene.Make("jump-mobile", typeof(platformActivate));
		android.GetComponent<platformActivate>().forAndroid = true;
		stick.GetComponent<platformActivate>().forIos = true;
		Host.Frame();
		// The object marked forIos is deactivated, while the one marked forAndroid stays active.
		Assert.False(stick.activeSelf);
		Assert.True(android.activeSelf);
		Scene.NoErrors();
	}

	// Rules the settings rest on.

	[Fact]
	public void ALaterRunKeepsTheChoicesButForcesGrainDepthAndContrastOff()
	{
		Host.Reset();
		PlayerPrefs.SetInt("firstTimeLoaded", 1);
		PlayerPrefs.SetInt("sunshaftSet", 0);
		PlayerPrefs.SetInt("grainSet", 0);
		PlayerPrefs.SetFloat("volumeSet", -0.1f);
		optionsManager o = MainMenu.Options();
		// With firstTimeLoaded set the defaults are skipped, so sunshaftSet and volumeSet keep
		// their saved values, but grainSet is forced to 1. The knob at local x -0.1 lies at world
		// x 0.5 - 0.05 = 0.45.
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("sunshaftSet"));
		Assert.Same(o.checkOn, o.sunshaftBox.texture);
		Assert.Equal(1, PlayerPrefs.GetInt("grainSet"));
		Assert.Equal(-0.1f, o.volumeSlider.transform.localPosition.x);
		Assert.Equal(0.45f, o.volumeSlider.transform.position.x, 4);
	}

	[Theory]
	[InlineData(0, 1, 0f)]
	[InlineData(0, 2, 30f)]
	[InlineData(0, 5, 200f)]
	[InlineData(0, 6, 120f)]
	[InlineData(1, 5, 0f)]
	public void TheShadowDistanceFollowsTheQualityLevelUnlessShadowsAreOff(int shadowSet, int level, float distance)
	{
		Host.Reset();
		PlayerPrefs.SetInt("shadowSet", shadowSet);
		QualitySettings.level = level;
		// Starting from -1 shows the distance was written by settingsManager. With shadowSet 0,
		// levels 1, 2, 5 and 6 give 0, 30, 200 and 120; shadowSet 1 gives 0 at level 5.
		QualitySettings.shadowDistance = -1f;
		Scene.Make("Main Camera", typeof(settingsManager));
		Host.Frame();
		Assert.Equal(distance, QualitySettings.shadowDistance);
	}
}
