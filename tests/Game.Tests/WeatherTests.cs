/*
 * Builds a weatherGenerator on Generators, with rain, heavyRain, wind and snow as particle effects
 * plus a thunder child. Tests step frames and check which effects Scene.Playing reports, along
 * with rain volume, thunder flashes and slot 0's lastWeatherUsed0 key. Random is seeded before the
 * generator exists, so storm timing repeats for a given seed. Sky lays out sun, moon, stars,
 * lights, fog, a day text and a dayNightManager with a 240 s day. The clock tests read sky poses,
 * light values and per-slot PlayerPrefs from them.
 */
using System;
using UnityEngine;
using Xunit;

/// Weather and day/night: the biome weather, the random storms with wind and thunder, indoors and
/// outdoors, and the day/night clock turning the sky, laid out as mainLevel holds them.
public class WeatherTests
{
	// "Generators" with weatherGenerator and its five effects; thunder flashes "thunderLight".
	static weatherGenerator Weather(string savedArea, int seed)
	{
		UnityEngine.Random.InitState(seed);
		// The saved area is written before the generator is made, so it is there from the first
		// frame.
		if (savedArea != null) PlayerPrefs.SetString("lastWeatherUsed0", savedArea);
		GameObject gen = Scene.Make("Generators", typeof(weatherGenerator));
		weatherGenerator w = gen.GetComponent<weatherGenerator>();
		w.rain = Effect(gen, "rain", typeof(AudioSource));
		w.heavyRain = Effect(gen, "heavyRain");
		w.wind = Effect(gen, "wind");
		w.snow = Effect(gen, "snow");
		w.thunder = Scene.Child(gen, "thunder", typeof(AudioSource), typeof(thunderManager));
		w.thunder.GetComponent<thunderManager>().thunderLight = Scene.Make("thunderLight", typeof(Light));
		// The clip is named "thunder" so the storm test can recognise its one-shot.
		w.thunder.GetComponent<thunderManager>().thunderSound = new AudioClip { name = "thunder" };
		return w;
	}

	static GameObject Effect(GameObject gen, string name, params Type[] more)
	{
		// Every effect gets a ParticleSystem and a particleManager. Only rain also gets an
		// AudioSource, whose volume the storm test reads.
		GameObject go = Scene.Child(gen, name, typeof(ParticleSystem), typeof(particleManager));
		foreach (Type t in more) go.AddComponent(t);
		return go;
	}

	[Fact]
	public void EnteringABiomeVolumeSetsItsWeather()
	{
		Host.Reset();
		weatherGenerator w = Weather(null, 1);
		GameObject player = Scene.Player(Vector3.zero, typeof(Collider));
		GameObject volume = Scene.Make("snowVolume", typeof(Collider), typeof(weatherTrigger));
		volume.GetComponent<Collider>().isTrigger = true;
		volume.GetComponent<weatherTrigger>().snowWeather = true;
		volume.transform.position = new Vector3(10f, 0f, 0f);
		// Before the player enters the volume, rain is playing. Moving into the snow volume swaps
		// rain for snow and saves "snow".
		Host.Run(1f);
		Assert.True(Scene.Playing(w.rain));
		player.transform.position = new Vector3(10f, 0f, 0f);
		Host.Run(0.1f);
		Assert.True(Scene.Playing(w.snow));
		Assert.False(Scene.Playing(w.rain));
		Assert.Equal("snow", PlayerPrefs.GetString("lastWeatherUsed0"));
		Scene.NoErrors();
	}

	[Fact]
	public void AStormFromTheSavedAreaComesWithWindAndThunderAndStops()
	{
		Host.Reset();
		weatherGenerator w = Weather("cliff", 1);
		// With seed 1 and area cliff, a storm with wind is under way after the first frame.
		Host.Frame();
		Assert.True(Scene.Playing(w.rain) && Scene.Playing(w.wind));
		float flash = 0f;
		// Over 1050 frames, keeps the brightest thunderLight intensity seen.
		for (int i = 0; i < 1050; i++, Host.Frame()) flash = Math.Max(flash, w.thunder.GetComponent<thunderManager>().thunderLight.GetComponent<Light>().intensity);
		Assert.True(flash >= 0.3f);
		// Exactly one thunder one-shot is expected in that time.
		Assert.Equal("thunder", Assert.Single(w.thunder.GetComponent<AudioSource>().oneShots).name);
		Assert.True(w.rain.GetComponent<AudioSource>().volume >= 1f);
		// After 65 s more, the storm has ended and the rain volume is down to 0.
		Host.Run(65f);
		Assert.False(Scene.Playing(w.rain) || Scene.Playing(w.wind));
		Assert.True(w.rain.GetComponent<AudioSource>().volume <= 0f);
		Scene.NoErrors();
	}

	[Fact]
	public void WithoutAnEarlyStormTheFirstWaitsTwoToThreeMinutes()
	{
		Host.Reset();
		// Seed 0 gives no early storm: rain is still off at 119 s and on by 180 s.
		weatherGenerator w = Weather("orchard", 0);
		Host.Run(119f);
		Assert.False(Scene.Playing(w.rain));
		Host.Run(61f);
		Assert.True(Scene.Playing(w.rain));
	}

	[Fact]
	public void AreaChangesKeepOneStormCycleAndStormsMinutesApart()
	{
		Host.Reset();
		weatherGenerator w = Weather("cliff", 1);
		Host.Frame();
		int dry = 0;
		// For 900 s the area flips between orchard and cliff every 20 s. dry counts rainless
		// seconds, and a new storm may only begin after at least 119 of them; dry of 0 covers the
		// storm running from the start.
		for (int s = 0; s < 900; s++, Host.Run(1f))
		{
			if (s % 20 == 0) w.BroadcastMessage(s % 40 == 0 ? "useOrchardWeather" : "useCliffWeather");
			if (!Scene.Playing(w.rain)) dry++;
			else { Assert.True(dry == 0 || dry >= 119, "storm after " + dry + " s"); dry = 0; }
		}
		Scene.NoErrors();
	}

	[Fact]
	public void GoingIndoorsStopsTheWeatherAndOutdoorsBringsItBack()
	{
		Host.Reset();
		weatherGenerator w = Weather("snow", 1);
		// The two doors from WorldObjectTests. The player starts at the outside door, and pressing
		// up goes in and stops the snow within 0.15 s.
		doorTeleporter[] doors = WorldObjectTests.Doors();
		GameObject player = Scene.Player(Vector3.zero, typeof(Collider));
		Host.Run(1f);
		Assert.True(Scene.Playing(w.snow));
		WorldObjectTests.PressUp();
		Host.Run(0.15f);
		Assert.False(Scene.Playing(w.snow));
		Host.Run(1f);
		// From the inside door, pressing up goes out again and the snow returns.
		player.transform.position = doors[1].transform.position;
		Host.Run(1f);
		WorldObjectTests.PressUp();
		Host.Run(0.15f);
		Assert.True(Scene.Playing(w.snow));
		Scene.NoErrors();
	}

	[Fact]
	public void AnUnknownSavedAreaBringsNoWeather()
	{
		Host.Reset();
		// beach is an area the generator has no weather for, so none of the four effects are
		// expected to play.
		weatherGenerator w = Weather("beach", 1);
		Host.Run(1f);
		foreach (GameObject e in new[] { w.rain, w.heavyRain, w.snow, w.wind }) Assert.False(Scene.Playing(e));
		Scene.NoErrors();
	}

	// The clock on "Generators", the sky objects it turns and the "Day n" text on "GUI".
	static GameObject[] Sky(int slot, float hour)
	{
		PlayerPrefs.SetInt("saveNum", slot);
		PlayerPrefs.SetFloat("startTime" + slot, hour);
		QualitySettings.level = 2;
		GameObject sky = Scene.Make("Sky");
		GameObject sunObj = Scene.Child(sky, "sun", typeof(sun));
		GameObject moon = Scene.Child(sky, "moon", typeof(sun));
		moon.GetComponent<sun>().invert = true;
		// The sun is placed by the saved hour: below at -20 once past 55% of the day (hour over
		// 13.2), otherwise above at 20. The moon mirrors it.
		sunObj.transform.localPosition = new Vector3(0f, hour / 24 > 0.55f ? -20f : 20f, 0f);
		moon.transform.localPosition = -sunObj.transform.localPosition;
		GameObject stars = Scene.Child(sky, "stars", typeof(Renderer), typeof(stars));
		// Stars start fully transparent.
		stars.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0f);
		GameObject shadow = Scene.Child(sky, "shadow", typeof(Light), typeof(shadowAnimator));
		GameObject sunLight = Scene.Child(sky, "sunLight", typeof(Light), typeof(skyLightsAnimator));
		GameObject moonLight = Scene.Child(sky, "moonLight", typeof(Light), typeof(skyLightsAnimator));
		sunLight.GetComponent<skyLightsAnimator>().sun = true;
		moonLight.GetComponent<skyLightsAnimator>().moon = true;
		Scene.Child(sky, "fog", typeof(morningFog));
		GameObject text = Scene.Child(Scene.Make("GUI"), "dayText", typeof(GUIText), typeof(dayGUIFader));
		text.GetComponent<dayGUIFader>().blackText = Scene.Child(text, "shadowText", typeof(GUIText)).GetComponent<GUIText>();
		Scene.Make("achievementManager", typeof(achievementManager));
		dayNightManager clock = Scene.Make("Generators", typeof(dayNightManager)).GetComponent<dayNightManager>();
		clock.dayLength = 240f;
		clock.skyObjects = new[] { sky };
		clock.dayCounter = text.GetComponent<dayGUIFader>();
		// Index order the tests use: 0 sun, 1 moon, 2 stars, 3 shadow, 4 sunLight, 5 moonLight, 6
		// day text.
		return new[] { sunObj, moon, stars, shadow, sunLight, moonLight, text };
	}

	[Fact]
	public void NightFallsAfterFiftyFivePercentOfTheDayAndIsSavedPerSlot()
	{
		Host.Reset();
		// Slot 2 at hour 13, just short of nightfall at 13.2.
		GameObject[] sky = Sky(2, 13f);
		Host.Run(1.9f);
		Assert.Equal(0.25f, sky[3].GetComponent<Light>().intensity, 3);
		Host.Run(45f);
		Assert.True(sky[0].transform.localPosition.y < -19f && sky[1].transform.localPosition.y > 15f);
		Assert.True(sky[2].GetComponent<Renderer>().material.color.a >= 0.5f);
		Assert.Equal(0.4f, sky[3].GetComponent<Light>().intensity, 3);
		Assert.Equal(0.43f, sky[3].GetComponent<Light>().color.r, 3);
		Assert.Equal(0f, sky[3].transform.eulerAngles.x, 1);
		Assert.Equal(0f, sky[4].GetComponent<Light>().intensity, 3);
		Assert.Equal(1.5f, sky[5].GetComponent<Light>().intensity, 3);
		Assert.Equal("True", PlayerPrefs.GetString("sunNight2"));
		Assert.Equal("True", PlayerPrefs.GetString("moonDay2"));
		// 240 s days make 0.1 h per second, so 46.9 s of play moves hour 13 to about 17.69.
		Assert.Equal(13f + 46.9f * 0.1f, PlayerPrefs.GetFloat("startTime2"), 1);
		Scene.NoErrors();
	}

	[Fact]
	public void ANewDayRaisesTheSunClearsTheFogAndShowsTheDayCount()
	{
		Host.Reset();
		PlayerPrefs.SetString("sunNight0", "True");
		// With sunNight0 set and hour 23.9, the 1.1 s run adds 0.11 h, crossing midnight into Day
		// 1.
		GameObject[] sky = Sky(0, 23.9f);
		Host.Run(1.1f);
		Assert.Equal("Day 1", sky[6].GetComponent<GUIText>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("days0"));
		Assert.Equal(1, PlayerPrefs.GetInt("daysWithoutKilling0"));
		Assert.True(PlayerPrefs.GetFloat("startTime0") < 1f);
		Host.Run(16f);
		// By 16 s the fog has closed in and the day text has faded out. By 51 s the sun is up and
		// the fog is open to 120 or more.
		Assert.True(RenderSettings.fogEndDistance < 45f);
		Assert.True(sky[6].GetComponent<GUIText>().color.a <= 0f);
		Host.Run(35f);
		Assert.True(sky[0].transform.localPosition.y > 19f && sky[1].transform.localPosition.y < -19f);
		Assert.True(RenderSettings.fogEndDistance >= 120f);
		Assert.Equal(2.5f, sky[4].GetComponent<Light>().intensity, 3);
		Assert.Equal("True", PlayerPrefs.GetString("sunDay0"));
		Scene.NoErrors();
	}

	[Fact]
	public void ALoadedSkyTakesItsPoseFromTheSavedHourWithoutTurning()
	{
		Host.Reset();
		// Hour 20 is night, so the lights take their night values at once and the sun stays at
		// -20.
		GameObject[] sky = Sky(0, 20f);
		Host.Run(5f);
		Assert.Equal(0.4f, sky[3].GetComponent<Light>().intensity, 3);
		Assert.Equal(0.43f, sky[3].GetComponent<Light>().color.r, 3);
		Assert.Equal(0f, sky[4].GetComponent<Light>().intensity, 3);
		Assert.Equal(1.5f, sky[5].GetComponent<Light>().intensity, 3);
		Assert.Equal(-20f, sky[0].transform.localPosition.y, 3);
		Scene.NoErrors();
	}

	[Fact]
	public void TheSurvivalistNeedsFiftyDaysInTheFirstGameMode()
	{
		// Runs mode 1, then mode 0, each starting from 49 days just before midnight. survivalist
		// is expected only in mode 0, after the roll-over.
		for (int mode = 1; mode >= 0; mode--)
		{
			Host.Reset();
			PlayerPrefs.SetInt("days0", 49);
			PlayerPrefs.SetInt("gameMode0", mode);
			Sky(0, 23.95f);
			Host.Run(3f);
			Assert.Equal(1 - mode, PlayerPrefs.GetInt("survivalist"));
		}
	}
}
