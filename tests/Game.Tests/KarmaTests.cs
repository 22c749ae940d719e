/*
 * Drives the karma, power-statue, reincarnation, obelisk, altar and achievement scripts through
 * small scene layouts built with Scene and frames stepped through Host. Results are read mostly
 * from PlayerPrefs keys that end in the save slot 1. Each test starts with Host.Reset and Level,
 * which sets saveNum to 1 and lays out the GUI, achievementManager, hint box, camera and ground.
 * Helpers then add statues, creatures, an obelisk or a reincarnated animal. Most tests end with
 * Scene.NoErrors, so any error logged during their frames fails them.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// Karma, power statues, living as an animal, the obelisk, the altar and the achievements,
/// laid out as mainLevel holds them (slot 1).
public class KarmaTests
{
	/// "tutorialBox", the hint box, with its two lines.
	internal static void TutorialBox()
	{
		// The box carries both the GUITexture and the tutorialManager, and the two GUIText
		// children are wired into it so a test can read the hint text from "tutorialBox/line1".
		GameObject box = Scene.Make("tutorialBox", typeof(GUITexture), typeof(tutorialManager));
		box.GetComponent<tutorialManager>().line1 = Scene.Child(box, "line1", typeof(GUIText)).GetComponent<GUIText>();
		box.GetComponent<tutorialManager>().line2 = Scene.Child(box, "line2", typeof(GUIText)).GetComponent<GUIText>();
	}

	/// "GUI" with karmaManager, the fader and the touch controls; "achievementManager";
	/// "tutorialBox"; the gameplay camera; the ground.
	static karmaManager Level()
	{
		// Slot 1 is why every per-slot key read below ends in 1, for example darkKarma1; a value
		// under another slot such as lightKarma2 is expected to stay untouched.
		PlayerPrefs.SetInt("saveNum", 1);
		GameObject gui = Scene.Make("GUI");
		karmaManager karma = Scene.Child(gui, "Karma", typeof(karmaManager)).GetComponent<karmaManager>();
		karma.darkBar = Scene.Child(gui, "darkBar", typeof(GUITexture)).GetComponent<GUITexture>();
		karma.lightBar = Scene.Child(gui, "lightBar", typeof(GUITexture)).GetComponent<GUITexture>();
		karma.alignmentStatus = Scene.Child(gui, "alignment", typeof(GUIText)).GetComponent<GUIText>();
		// The four touch-control textures are created under GUI so the animal tests can check
		// whether a control such as "GUI/jump-mobile" is hidden.
		Scene.Child(gui, "Fader", typeof(GUITexture), typeof(sceneFader));
		foreach (string n in new[] { "joystickouter", "joystickinner", "jump-mobile", "skill-mobile" })
			Scene.Child(gui, n, typeof(GUITexture));
		Scene.Make("achievementManager", typeof(achievementManager));
		TutorialBox();
		Scene.GameplayCamera(typeof(Camera));
		// The ground is centred at y -1 with height 1, so its top is at -0.5 and objects placed at
		// y 0.25 to 1 sit just above it.
		Scene.Box("ground", new Vector3(0f, -1f, 0.5f), new Vector3(400f, 1f, 10f), false);
		return karma;
	}

	/// An animal player as its prefab holds it: controller, sound, sprite, splash and ice sound.
	static GameObject AnimalPrefab()
	{
		GameObject a = Scene.Make("Wolf", typeof(CharacterController), typeof(AudioSource), typeof(Renderer));
		animalPlayerControls c = a.AddComponent<animalPlayerControls>();
		c.canAttack = true;
		c.isCarnivore = true;
		c.dust = Scene.Prefab("dust");
		c.iceSound = Scene.Child(a, "iceSound", typeof(AudioSource));
		animalPlayerAnimator an = a.AddComponent<animalPlayerAnimator>();
		an.idleTextures = Scene.Textures(2);
		an.runTextures = Scene.Textures(4);
		an.jumpTextures = Scene.Textures(4);
		an.attackTextures = Scene.Textures(2);
		an.resTextures = new Texture[0];
		an.waterSplash = Scene.Child(a, "splash", typeof(ParticleSystem));
		// The object is handed to Host.Prefab, so the reincarnation system instantiates it, and
		// the test then finds the copy by the name "Wolf(Clone)".
		return Host.Prefab(a);
	}

	/// The player who died a dark death comes back as the animal last killed (type 1).
	static GameObject Reincarnate(float x, float y)
	{
		// The saved reincarnation type 1 and position are what the reincarnation system reads on
		// its first frame; the one entry in playerTypes is the animal it is expected to spawn.
		PlayerPrefs.SetInt("reincarnationType1", 1);
		PlayerPrefs.SetFloat("playerX1", x);
		PlayerPrefs.SetFloat("playerY1", y);
		reincarnationSystem rs = Scene.Make("reincarnation", typeof(reincarnationSystem)).GetComponent<reincarnationSystem>();
		rs.player = Scene.Make("Deer");
		rs.playerTypes = new[] { AnimalPrefab() };
		// Naming a joystick puts the animal in gamepad mode; the touch test clears the names again
		// after the spawn.
		Input.SetJoystickNames("pad");
		Host.Frame();
		return GameObject.Find("Wolf(Clone)");
	}

	/// <summary>
	/// Builds a 1x1x1 trigger body whose tag makes it an Enemy or a Friendly. canBeEaten marks it
	/// as a carcass, and reincarnationType is the value the kill test expects in lastKill1.
	/// </summary>
	static GameObject Creature(string name, string tag, Vector3 at, bool eaten, int type = 0)
	{
		GameObject go = Scene.Box(name, at, new Vector3(1f, 1f, 1f), true, tag);
		go.AddComponent<Renderer>();
		enemyHealth h = go.AddComponent<enemyHealth>();
		h.canHurt = true;
		h.canBeEaten = eaten;
		h.reincarnationType = type;
		h.deathAnimation = Scene.Prefab("death");
		h.bloodAnimation = Scene.Prefab("blood");
		return go;
	}

	[Fact]
	public void KarmaGainsMoveTheBarsAndTheLabelAndTheTopsRecordTheirAchievements()
	{
		Host.Reset();
		karmaManager karma = Level();
		Host.Frame();
		GameObject gui = GameObject.Find("GUI");
		// BroadcastMessage reaches the karmaManager child under GUI. With 3.5 dark and 0.5 light,
		// the dark bar scale is expected to be 0.001325 × 3.5 = 0.0046375. The bar's x is set to
		// -0.015 minus half of that, and the light bar's x to 0.012 plus half of its own scale.
		gui.BroadcastMessage("addDarkKarma", 3.5f);
		gui.BroadcastMessage("addLightKarma", 0.5f);
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("darkKarma1"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("lightKarma1"));
		Assert.Equal("离经叛道", karma.alignmentStatus.text);
		Assert.Equal(0.001325f * 3.5f, karma.darkBar.transform.localScale.x, 5);
		Assert.Equal(-0.015f - 0.001325f * 3.5f / 2f, karma.darkBar.transform.localPosition.x, 5);
		Assert.Equal(0.012f + 0.001325f * 0.5f / 2f, karma.lightBar.transform.localPosition.x, 5);
		// The karma total is capped at 100 by taking from the other side. Adding 100 light on top
		// of 3.5 dark and 0.5 light is expected to empty the dark side to 0.
		gui.BroadcastMessage("addLightKarma", 100f);
		Assert.Equal(0f, PlayerPrefs.GetFloat("darkKarma1"));
		Assert.Equal("非凡", karma.alignmentStatus.text);
		Assert.Equal(1, PlayerPrefs.GetInt("blessedSoul"));
		gui.BroadcastMessage("addDarkKarma", 100f);
		Assert.Equal("邪恶", karma.alignmentStatus.text);
		Assert.Equal(1, PlayerPrefs.GetInt("serialKiller"));
		Scene.NoErrors();
	}

	[Fact]
	public void KarmaOverAHundredIsTakenFromTheOtherSideAndKeptPerSlot()
	{
		Host.Reset();
		karmaManager karma = Level();
		// The 70 dark is set before the first frame so karmaManager reads it at start. Adding 40
		// light makes 110, so the extra 10 comes off the dark side: 70 − 10 = 60.
		PlayerPrefs.SetFloat("darkKarma1", 70f);
		PlayerPrefs.SetFloat("lightKarma2", 9f);
		Host.Frame();
		Assert.Equal("冷酷", karma.alignmentStatus.text);
		karma.addLightKarma(40f);
		Assert.Equal(60f, PlayerPrefs.GetFloat("darkKarma1"));
		Assert.Equal(40f, PlayerPrefs.GetFloat("lightKarma1"));
		Assert.Equal(9f, PlayerPrefs.GetFloat("lightKarma2"));
		Assert.Equal("下作", karma.alignmentStatus.text);
	}

	static deerStatue Statue(string power, Vector3 at)
	{
		// The statue is a 4x4x4 trigger. Its icon prefab carries 10 textures, and the "ice" power
		// is expected to show texture index 1.
		GameObject s = Scene.Box("statue", at, new Vector3(4f, 4f, 4f), true);
		s.AddComponent<Renderer>();
		deerStatue st = s.AddComponent<deerStatue>();
		st.statuePower = power;
		st.offMat = new Material();
		st.onMat = new Material();
		st.chargeParticle = Scene.Child(s, "charge", typeof(ParticleSystem));
		GameObject icon = Scene.Make("addPowerGUI", typeof(GUITexture), typeof(addPowerGUI));
		icon.GetComponent<addPowerGUI>().powerTextures = Scene.Textures(10);
		st.addPowerGUI = Host.Prefab(icon);
		return st;
	}

	[Fact]
	public void StandingAtAStatueTwoSecondsGrantsItsPowerWithTheIconTheHintAndASave()
	{
		Host.Reset();
		Level();
		PlayerPrefs.SetInt("gameMode1", 1);
		PlayerPrefs.SetFloat("playerX1", 42f);
		deerStatue statue = Statue("ice", new Vector3(5f, 1f, 0.5f));
		Scene.Box("Deer", new Vector3(5f, 1f, 0.5f), new Vector3(1f, 2f, 1f), false, "Player");
		// At 1.9 the charge is under way, with its particles playing but no rank yet. 0.2 more
		// crosses the two-second mark, which sets darkPowerRank1 from 0 to 2.
		Host.Run(1.9f);
		Assert.Equal(0, PlayerPrefs.GetInt("darkPowerRank1"));
		Assert.True(statue.chargeParticle.GetComponent<ParticleSystem>().isPlaying);
		Host.Run(0.2f);
		Assert.Equal(2, PlayerPrefs.GetInt("darkPowerRank1"));
		Assert.Same(statue.onMat, statue.GetComponent<Renderer>().material);
		GameObject icon = GameObject.Find("addPowerGUI(Clone)");
		Assert.Same(statue.addPowerGUI.GetComponent<addPowerGUI>().powerTextures[1], icon.GetComponent<GUITexture>().texture);
		// saveX1 is expected to take the player's 42, so granting a power also saves the game,
		// with gameMode1 set to 1.
		Assert.Equal(42f, PlayerPrefs.GetFloat("saveX1"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstPower1"));
		// The hint is expected about four seconds after the grant; the Chinese text is compared
		// exactly as the game sets it.
		Host.Run(4.1f);
		Assert.Equal("分配力量到菜单", GameObject.Find("tutorialBox/line1").GetComponent<GUIText>().text);
		Scene.NoErrors();
	}

	[Fact]
	public void TheLastStatueOfBothBranchesGivesPowersThatBe()
	{
		Host.Reset();
		Level();
		// With dark at 5 and light at 4, the "tame" statue is expected to complete light to 5,
		// award powersThatBe, and leave firstPower1 at 0 because this is not a first power.
		PlayerPrefs.SetInt("darkPowerRank1", 5);
		PlayerPrefs.SetInt("lightPowerRank1", 4);
		Statue("tame", new Vector3(5f, 1f, 0.5f));
		Scene.Box("Deer", new Vector3(5f, 1f, 0.5f), new Vector3(1f, 2f, 1f), false, "Player");
		Host.Run(2.1f);
		Assert.Equal(5, PlayerPrefs.GetInt("lightPowerRank1"));
		Assert.Equal(1, PlayerPrefs.GetInt("powersThatBe"));
		Assert.Equal(0, PlayerPrefs.GetInt("firstPower1"));
		Scene.NoErrors();
	}

	[Fact]
	public void AStatueIsSpentOnceItsRankIsHeldAndLeavingResetsTheCharge()
	{
		Host.Reset();
		Level();
		// A dark rank of 1 is already held, so the "fire" statue is expected to grant nothing and
		// spawn no icon even after 2.5.
		PlayerPrefs.SetInt("darkPowerRank1", 1);
		Statue("fire", new Vector3(5f, 1f, 0.5f));
		deerStatue vine = Statue("vine", new Vector3(30f, 1f, 0.5f));
		GameObject deer = Scene.Box("Deer", new Vector3(5f, 1f, 0.5f), new Vector3(1f, 2f, 1f), false, "Player");
		Host.Run(2.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("darkPowerRank1"));
		Assert.Null(GameObject.Find("addPowerGUI(Clone)"));
		// 1.5 at the vine statue, a 0.05 step away, then 1.5 more gives no rank, which shows that
		// leaving resets the charge. Another 0.6, making 2.1 since returning, grants light rank 2.
		deer.transform.position = vine.transform.position;
		Host.Run(1.5f);
		deer.transform.position = Vector3.zero;
		Host.Run(0.05f);
		deer.transform.position = vine.transform.position;
		Host.Run(1.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("lightPowerRank1"));
		Host.Run(0.6f);
		Assert.Equal(2, PlayerPrefs.GetInt("lightPowerRank1"));
	}

	[Fact]
	public void AfterADarkDeathTheAnimalSpawnsAtTheSavedPlaceAndCountsForReincarnationist()
	{
		Host.Reset();
		Level();
		PlayerPrefs.SetInt("luck1", 3);
		GameObject animal = Reincarnate(10f, 0.5f);
		// Spawning the animal is expected to zero luck1, remove "Deer" and record isCarnivore1
		// from the prefab's flag. The y range allows the body to settle onto the ground.
		Assert.Equal(0, PlayerPrefs.GetInt("luck1"));
		Assert.Null(GameObject.Find("Deer"));
		Assert.Equal(10f, animal.transform.position.x);
		Assert.InRange(animal.transform.position.y, 0.5f, 0.75f);
		Assert.Equal(1, PlayerPrefs.GetInt("isCarnivore1"));
		// After 6.1 the animal is expected to be tagged Player and to count as the first
		// reincarnation, type 1.
		Host.Run(6.1f);
		Assert.Equal("Player", animal.tag);
		Assert.Equal(1, PlayerPrefs.GetInt("reincarnationCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("lastReincarnationType"));
		Scene.NoErrors();
	}

	[Fact]
	public void TheAnimalRunsJumpsAndAttacksOnTheGamepad()
	{
		Host.Reset();
		Level();
		GameObject jumpButton = GameObject.Find("GUI/jump-mobile");
		GameObject animal = Reincarnate(10f, 0.5f);
		Host.Run(4.5f);
		// In gamepad mode the touch jump button is expected to be hidden by 4.5.
		Assert.False(jumpButton.activeSelf);
		float groundY = animal.transform.position.y;
		Input.SetAxis("p1horizontal", 1f);
		Host.Run(0.3f);
		Assert.True(animal.transform.position.x > 12f);
		Input.SetButton("key1jump", true);
		Host.Run(0.15f);
		Assert.True(animal.transform.position.y > groundY + 1f);
		Assert.NotNull(GameObject.Find("dust(Clone)"));
		Input.SetButton("key1jump", false);
		Host.Run(1f);
		// The enemy is placed one unit ahead of the animal. A skill press is expected to destroy
		// it and record its type 3 as lastKill1, and the kill gives 0.5 light karma.
		GameObject enemy = Creature("Fox(Clone)", "Enemy", animal.transform.position + new Vector3(1f, 0f, 0f), false, 3);
		Input.SetButton("key1skill", true);
		Host.Run(0.3f);
		Assert.True(enemy == null);
		Assert.Equal(3, PlayerPrefs.GetInt("lastKill1"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("lightKarma1"));
		Scene.NoErrors();
	}

	[Fact]
	public void OnTouchTheAnimalWaitsForControlAndHasNoSecondJumpWithoutTheSkill()
	{
		Host.Reset();
		Level();
		GameObject animal = Reincarnate(10f, 0.5f);
		// With no joysticks named, the animal falls back to touch. The drag started at 2.1 is
		// expected to leave x at 10 because control is not yet given.
		Input.SetJoystickNames();
		Host.Run(2.1f);
		Input.SetTouches(new Touch(new Vector2(100f, 100f), TouchPhase.Began));
		Host.Frame();
		Input.SetTouches(new Touch(new Vector2(60f, 100f), TouchPhase.Moved));
		Host.Run(0.5f);
		Input.SetTouches();
		Assert.Equal(10f, animal.transform.position.x, 2);
		Host.Run(2.5f);
		Input.SetTouches(new Touch(new Vector2(1200f, 50f), TouchPhase.Began));
		Host.Frame();
		Input.SetTouches();
		Host.Run(0.3f);
		// A second tap 0.3 after the first, while still in the air, is expected to spawn no second
		// dust, because the animal has no double-jump skill.
		Input.SetTouches(new Touch(new Vector2(1200f, 50f), TouchPhase.Began));
		Host.Frame();
		Input.SetTouches();
		Assert.Equal(1, Scene.CountNamed("dust(Clone)"));
		Scene.NoErrors();
	}

	[Fact]
	public void ACarnivoreEatsACarcassOnDown()
	{
		Host.Reset();
		Level();
		GameObject animal = Reincarnate(10f, 0.5f);
		GameObject carcass = Creature("carcass", "Friendly", new Vector3(10.5f, 0.25f, 0.5f), true);
		Host.Run(4.5f);
		Assert.True(carcass != null);
		Input.SetButton("key1down", true);
		// Two short frames with down held are enough for a carnivore touching the carcass to eat
		// it, which leaves a blood clone.
		Host.Frame(0.02f);
		Host.Frame(0.02f);
		Assert.True(carcass == null);
		Assert.NotNull(GameObject.Find("blood(Clone)"));
		Scene.NoErrors();
	}

	static obeliskManager Obelisk(Vector3 at)
	{
		GameObject obelisk = Scene.Box("obelisk", at, new Vector3(2f, 4f, 2f), true);
		obeliskManager om = obelisk.AddComponent<obeliskManager>();
		om.particleLight = Scene.Child(obelisk, "light", typeof(Light));
		om.particles = Scene.Child(obelisk, "particles");
		return om;
	}

	[Fact]
	public void AnObeliskReturnsTheAnimalToDeerForm()
	{
		Host.Reset();
		Level();
		List<string> loaded = new List<string>();
		// Each level name is recorded. Loading "returnDeer" also creates a returnDeerLoader, which
		// is expected to load "mainLevel" in turn.
		Host.LevelLoader = level =>
		{
			loaded.Add(level);
			if (level == "returnDeer") Scene.Make("loader", typeof(returnDeerLoader));
		};
		PlayerPrefs.SetFloat("darkKarma1", 40f);
		PlayerPrefs.SetFloat("lightKarma1", 7f);
		GameObject animal = Reincarnate(10f, 0.5f);
		obeliskManager om = Obelisk(new Vector3(30f, 1f, 0.5f));
		GameObject obelisk = om.gameObject;
		Host.Run(4.5f);
		// The obelisk is moved onto the animal, which then holds it at x 10 against the right
		// input. Dark karma 40 is expected to drop to the light value of 7.
		obelisk.transform.position = animal.transform.position;
		Input.SetAxis("p1horizontal", 1f);
		Host.Run(0.5f);
		Assert.Equal(10f, animal.transform.position.x, 1);
		Assert.Equal(7f, PlayerPrefs.GetFloat("darkKarma1"));
		// 0.6 later the animal is expected to be a deer again, with isCarnivore1 cleared and the
		// obelisk light at full intensity.
		Host.Run(0.6f);
		Assert.Equal(0, PlayerPrefs.GetInt("isCarnivore1"));
		Assert.Equal(1f, om.particleLight.GetComponent<Light>().intensity);
		Host.Run(6f);
		Assert.Equal(new[] { "returnDeer", "mainLevel" }, loaded);
		Assert.Equal(0, PlayerPrefs.GetInt("reincarnationType1"));
		Scene.NoErrors();
	}

	[Fact]
	public void AnObeliskInDeerFormOnlySaves()
	{
		Host.Reset();
		Level();
		List<string> loaded = Scene.Loads();
		PlayerPrefs.SetFloat("darkKarma1", 40f);
		obeliskManager om = Obelisk(new Vector3(5f, 1f, 0.5f));
		Scene.Box("Deer", new Vector3(5f, 1f, 0.5f), new Vector3(1f, 2f, 1f), false, "Player");
		// In deer form the obelisk is expected to change no level, no karma and no light.
		Host.Run(7f);
		Assert.Empty(loaded);
		Assert.Equal(40f, PlayerPrefs.GetFloat("darkKarma1"));
		Assert.Equal(0f, om.particleLight.GetComponent<Light>().intensity);
	}

	[Fact]
	public void SixRelicsAtTheAltarEndTheGameIntoTheProphecy()
	{
		Host.Reset();
		Level();
		Object.Destroy(GameObject.Find("achievementManager"));
		Scene.SaveFolder();
		// A save file with an empty root is written into a fresh folder so the inventory and
		// terrain loaders have something to read.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "SaveData1.xml"), "<0>\n</0>");
		Scene.Child(GameObject.Find("GUI"), "Inventory", typeof(inventoryManager));
		Scene.Child(Scene.Make("Generators"), "MainTerrain", typeof(xmlManager));
		List<string> loaded = Scene.Loads();
		// With relicStage 6 and altarStage 4, relics 0 to 3 are shown at start and 4 and 5 are
		// hidden.
		PlayerPrefs.SetInt("relicStage1", 6);
		PlayerPrefs.SetInt("altarStage1", 4);
		GameObject altar = Scene.Box("altar", new Vector3(30f, 1f, 0.5f), new Vector3(4f, 4f, 4f), true);
		altar.AddComponent<AudioSource>();
		altarManager am = altar.AddComponent<altarManager>();
		am.relics = new GameObject[6];
		for (int i = 0; i < 6; i++) am.relics[i] = Scene.Child(altar, "relic" + i, typeof(Renderer));
		am.sounds = new AudioClip[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
		am.particles = Scene.Child(altar, "particles");
		GameObject deer = Scene.Box("Deer", new Vector3(5f, 1f, 0.5f), new Vector3(1f, 2f, 1f), false, "Player");
		Host.Frame();
		// The terrain that receives the save file's end position isn't laid out.
		Assert.All(Host.Errors, e => Assert.Contains("receiveLastEndPosition", e));
		Host.Errors.Clear();
		Assert.True(am.relics[3].GetComponent<Renderer>().enabled);
		Assert.False(am.relics[4].GetComponent<Renderer>().enabled);
		// Standing at the altar places the two missing relics one after the other. The sounds with
		// indices 4 and 5 play in that order, and altarStage rises to 6.
		deer.transform.position = altar.transform.position;
		Host.Run(3.3f);
		Assert.True(am.relics[5].GetComponent<Renderer>().enabled);
		Assert.Equal(new[] { am.sounds[4], am.sounds[5] }, altar.GetComponent<AudioSource>().oneShots);
		Assert.Equal(6, PlayerPrefs.GetInt("altarStage1"));
		// About six seconds after the last relic, the game is expected to load "prophecy" and
		// nothing else.
		Host.Run(6.5f);
		Assert.Equal(new[] { "prophecy" }, loaded);
		Scene.NoErrors();
	}

	[Fact]
	public void AnAchievementSentIsRecordedOnce()
	{
		Host.Reset();
		Level();
		Host.Frame();
		GameObject am = GameObject.Find("achievementManager");
		am.SendMessage("completedAchievement", "falconer");
		// The second message for the same achievement must leave it recorded once, at 1.
		am.SendMessage("completedAchievement", "falconer");
		Assert.Equal(1, PlayerPrefs.GetInt("falconer"));
		Scene.NoErrors();
	}

	[Fact]
	public void FifteenDaysWithoutKillingGiveGoodyTwoShoesAndAKillResetsTheCount()
	{
		Host.Reset();
		Level();
		GameObject day = Scene.Make("dayText", typeof(GUIText));
		day.AddComponent<dayGUIFader>().blackText = Scene.Child(day, "shadow", typeof(GUIText)).GetComponent<GUIText>();
		Host.Frame();
		// Fourteen days give no award; the fifteenth sets goodyTwoShoes.
		for (int i = 0; i < 14; i++) day.SendMessage("addDay");
		Assert.Equal(0, PlayerPrefs.GetInt("goodyTwoShoes"));
		day.SendMessage("addDay");
		Assert.Equal(1, PlayerPrefs.GetInt("goodyTwoShoes"));
		GameObject fox = Creature("Fox(Clone)", "Enemy", new Vector3(20f, 0.25f, 0.5f), false);
		Host.Frame();
		// Hitting an enemy-tagged creature is expected to reset daysWithoutKilling1 to 0.
		fox.SendMessage("gotHit", 1);
		Assert.Equal(0, PlayerPrefs.GetInt("daysWithoutKilling1"));
		Scene.NoErrors();
	}

	[Fact]
	public void BeatingTheLastBossSetsDeerBoss()
	{
		Host.Reset();
		Level();
		Host.Frame();
		foreach (string boss in new[] { "turtleDefeated", "wolverineDefeated", "toadDefeated", "eagleEye" }) PlayerPrefs.SetInt(boss, 1);
		GameObject am = GameObject.Find("achievementManager");
		// Four boss flags are not enough; deerBoss is set only once cobraDefeated is added as the
		// fifth.
		am.SendMessage("checkBossAchieve", SendMessageOptions.DontRequireReceiver);
		Assert.Equal(0, PlayerPrefs.GetInt("deerBoss"));
		PlayerPrefs.SetInt("cobraDefeated", 1);
		am.SendMessage("checkBossAchieve", SendMessageOptions.DontRequireReceiver);
		Assert.Equal(1, PlayerPrefs.GetInt("deerBoss"));
	}

	[Fact]
	public void ReincarnationistNeedsThreeChangesOfKind()
	{
		Host.Reset();
		Level();
		Host.Frame();
		GameObject am = GameObject.Find("achievementManager");
		// Kinds 2, 2 and 3 count as two changes, because the repeated 2 adds nothing. Going back
		// to 2 makes three, which awards reincarnationist.
		foreach (int kind in new[] { 2, 2, 3 }) am.SendMessage("checkReincarnationAchieve", kind);
		Assert.Equal(2, PlayerPrefs.GetInt("reincarnationCount"));
		Assert.Equal(0, PlayerPrefs.GetInt("reincarnationist"));
		am.SendMessage("checkReincarnationAchieve", 2);
		Assert.Equal(1, PlayerPrefs.GetInt("reincarnationist"));
	}

	[Fact]
	public void LandingOnTheTrainRecordsTrainRiderAndTheNextLoadKnowsIt()
	{
		Host.Reset();
		Level();
		Scene.Box("train", new Vector3(5f, 0f, 0.5f), new Vector3(8f, 2f, 4f), true).AddComponent<trainAchievement>();
		// The train spans y -1 to 1, and the deer, from -2.5 to -0.5, touches it from below, which
		// must not count.
		GameObject deer = Scene.Box("Deer", new Vector3(5f, -1.5f, 0.5f), new Vector3(1f, 2f, 1f), false, "Player");
		Host.Run(0.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("trainRider"));
		deer.transform.position = new Vector3(5f, 9f, 0.5f);
		Host.Run(0.05f);
		// Placed from above at 1.5, the deer's box spans 0.5 to 2.5 and lands on the train's top,
		// which records trainRider.
		deer.transform.position = new Vector3(5f, 1.5f, 0.5f);
		Host.Run(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("trainRider"));
		trainAchievement next = Scene.Box("train2", new Vector3(50f, 0f, 0.5f), new Vector3(8f, 2f, 4f), true).AddComponent<trainAchievement>();
		Host.Frame();
		// Once trainRider is held, a newly created train's trainAchievement is expected to turn
		// itself off on its first frame.
		Assert.False(next.enabled);
		Scene.NoErrors();
	}
}
