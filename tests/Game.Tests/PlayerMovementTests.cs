/*
 * Deer lays out the mainLevel objects that the player scripts look up by name. It then builds the
 * deer with playerControls, playerAnimator, playerHealth and objectPusher and gives it time to get
 * up. Tests drive the deer through Input (stick, buttons, keys, touches) and SendMessage and
 * advance the clock. They read its position, slot 1's PlayerPrefs, its energy, its tag and the
 * camera. Player, Cam and Gui are static and replaced on each Level or Make call, so a test runs
 * Host.Reset, then Level, then Make. The floor's top is at y 0, and the deer rests at y 2.5.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// mainLevel as the player's scripts find it: GUI with its bars and faders, the gameplay camera,
/// Generators, Music, achievementManager, a floor, and the deer with its scripts.
internal static class Deer
{
	public static GameObject Player, Cam, Gui;

	/// The level without the deer, a pad connected; slot 1 holds full stats of the given stage.
	public static void Level(int deerType = 3)
	{
		// A connected pad is the default; keyboard-only cases clear the names after Level.
		Input.SetJoystickNames("pad");
		PlayerPrefs.SetInt("saveNum", 1);
		PlayerPrefs.SetInt("deerType1", deerType);
		// Slot 1 (saveNum 1) starts with health, hunger and energy at 10, so a skill's cost can be
		// read straight off the energy.
		PlayerPrefs.SetInt("health1", 10);
		PlayerPrefs.SetFloat("hunger1", 10f);
		PlayerPrefs.SetFloat("energy1", 10f);
		Gui = Scene.Make("GUI");
		GameObject bars = Scene.Child(Gui, "Bars", typeof(GUITexture), typeof(deerGuiManager));
		deerGuiManager g = bars.GetComponent<deerGuiManager>();
		g.healthBar = Scene.Child(bars, "health", typeof(GUITexture)).GetComponent<GUITexture>();
		g.hungerBar = Scene.Child(bars, "hunger", typeof(GUITexture)).GetComponent<GUITexture>();
		g.energyBar = Scene.Child(bars, "energy", typeof(GUITexture)).GetComponent<GUITexture>();
		g.hungerBg = Scene.Child(bars, "hungerBg", typeof(GUITexture)).GetComponent<GUITexture>();
		g.invTextures = Scene.Textures(10, "frame");
		Scene.Child(Gui, "Fader", typeof(GUITexture), typeof(sceneFader));
		Scene.Child(Gui, "essenceFader", typeof(GUITexture), typeof(essenceFader)).GetComponent<GUITexture>().color = new Color(1f, 1f, 1f, 0f);
		foreach (string n in new[] { "joystickouter", "joystickinner", "power-mobile", "jump-mobile", "skill-mobile" })
			Scene.Child(Gui, n, typeof(GUITexture));
		Cam = Scene.GameplayCamera(typeof(Camera), typeof(camerashake), typeof(gameplayCamera));
		Cam.transform.position = new Vector3(0f, 0f, -20f);
		Scene.Make("Generators");
		Scene.Make("Music", typeof(AudioSource), typeof(musicSceneFade));
		Scene.Make("achievementManager");
		// The floor spans x -200 to 200 around the deer's plane at z 0.5, with its top at y 0.
		Scene.Box("ground", new Vector3(0f, -0.5f, 0.5f), new Vector3(400f, 1f, 10f));
	}

	/// The deer standing on the floor at x, with the scripts the player prefab carries.
	public static GameObject Make(float x = 0f)
	{
		// y 2.5 is the deer's resting height on this floor, which the landing checks expect.
		Player = Scene.Player(new Vector3(x, 2.5f, 0.5f), typeof(CharacterController), typeof(AudioSource), typeof(Renderer), typeof(NetworkView));
		playerControls c = Player.AddComponent<playerControls>();
		c.dust = Scene.Prefab("dust");
		c.featherParticle = Scene.Child(Player, "feather", typeof(ParticleSystem));
		c.lotusParticle = Scene.Child(Player, "lotus", typeof(ParticleSystem));
		c.coffeeParticle = Scene.Child(Player, "coffee", typeof(ParticleSystem));
		c.bubbleParticle = Scene.Child(Player, "bubbles", typeof(ParticleSystem));
		c.iceSound = Scene.Child(Player, "iceSound", typeof(AudioSource));
		playerAnimator a = Player.AddComponent<playerAnimator>();
		// Every public Texture[] field on playerAnimator gets eight textures from Scene.Textures,
		// so the animation checks can match names such as frame0 and frame3.
		foreach (System.Reflection.FieldInfo f in typeof(playerAnimator).GetFields())
			if (f.FieldType == typeof(Texture[])) f.SetValue(a, Scene.Textures(8, "frame"));
		a.waterSplash = Scene.Child(Player, "waterSplash", typeof(ParticleSystem));
		a.sandSplash = Scene.Child(Player, "sandSplash", typeof(ParticleSystem));
		a.movableObjects = Scene.Child(Player, "movable");
		a.halo = Scene.Child(Player, "halo", typeof(Renderer));
		a.growParticle = Scene.Prefab("growRay");
		a.razorParticle = Scene.Prefab("razorHit");
		a.polymorphParticle = Scene.Prefab("poof");
		a.normalMat = new Material { name = "normal" };
		a.moonMat = new Material { name = "moon" };
		Player.AddComponent<playerHealth>().deathParticle = Scene.Prefab("deathParticle");
		Player.AddComponent<objectPusher>();
		return Player;
	}

	/// Lays out the level and the deer and lets it stand up and take control.
	public static GameObject Awake(int deerType = 3, float x = 0f)
	{
		Level(deerType);
		Make(x);
		// 4.5 seconds covers lying down, standing up and getting control; the movement checks
		// start only after it.
		Host.Run(4.5f);
		return Player;
	}

	public static float X { get { return Player.transform.position.x; } }
	public static float Y { get { return Player.transform.position.y; } }

	/// Holds a button for the given time, then lets go.
	public static void Hold(string button, float seconds)
	{
		Input.SetButton(button, true);
		Host.Run(seconds);
		Input.SetButton(button, false);
		// The extra frame lets the release be seen before the caller reads the results.
		Host.Frame();
	}
}

/// Moving, animation and the camera, each job through playerControls, playerAnimator and the
/// scripts around them.
public class PlayerMovementTests
{
	[Fact]
	public void TheDeerLiesDownThenStandsAndGetsControlAndTheCameraFollowsIt()
	{
		Host.Reset();
		Deer.Level(3);
		Deer.Make(30f);
		Renderer body = Deer.Player.GetComponent<Renderer>();
		Host.Frame();
		// On the first frame, while the deer is lying down, the body shows "frame3".
		Assert.Equal("frame3", body.material.mainTexture.name);
		Input.SetJoystickNames("pad");
		Input.SetAxis("p1horizontal", 1f);
		Host.Run(4f);
		// The stick is held right from the start, yet the deer has not moved after 4 seconds
		// because it has no control yet. Within 1.5 more seconds it runs past x 40.
		Assert.Equal(30f, Deer.X, 3);
		Assert.Equal(0, PlayerPrefs.GetInt("isCarnivore1"));
		Host.Run(1.5f);
		Assert.True(Deer.X > 40f);
		// Stage 3 gives a power limit of 4; stage 1 gives 2 in the growing case.
		Assert.Equal(4, PlayerPrefs.GetInt("powerLimit1"));
		Assert.Equal("Player", Deer.Player.tag);
		Assert.True(Deer.Cam.transform.position.x > 20f);
		// The camera follows the deer on x but keeps its z of -20.
		Assert.Equal(-20f, Deer.Cam.transform.position.z, 3);
		Scene.NoErrors();
	}

	static objectHealth Crate(float x, float y, string tag = "triggerobject")
	{
		// A one-unit trigger crate in the deer's plane with 10 health.
		GameObject crate = Scene.Box("crate", new Vector3(x, y, 0.5f), new Vector3(1f, 1f, 1f), true);
		crate.tag = tag;
		objectHealth h = crate.AddComponent<objectHealth>();
		h.health = 10;
		h.needsDash = false;
		return h;
	}

	static float Energy { get { return Deer.Player.GetComponent<playerHealth>().energy; } }

	[Fact]
	public void TheTouchJoystickRunsTheDeerAndLettingGoStopsIt()
	{
		Host.Reset();
		Deer.Awake();
		Input.SetTouches(new Touch(new Vector2(100f, 100f), TouchPhase.Began));
		Host.Frame();
		// The touch starts at (100, 100) and moves 40 pixels left, which steers the touch stick to
		// the left.
		Input.SetTouches(new Touch(new Vector2(60f, 100f), TouchPhase.Moved));
		Host.Run(1f);
		Assert.True(Deer.X < -10f);
		Input.SetTouches();
		Host.Run(0.5f);
		float x = Deer.X;
		Host.Run(0.5f);
		Assert.Equal(x, Deer.X, 3);
		// Lifting the finger brings the deer to rest within half a second and hides the inner
		// stick.
		Assert.Equal(0f, GameObject.Find("GUI/joystickinner").GetComponent<GUITexture>().color.a);
	}

	[Fact]
	public void AHeldDirectionKeyWalksTheDeerWithOrWithoutAPadAndLettingGoStopsIt()
	{
		for (int pad = 0; pad < 2; pad++)
		{
			Host.Reset();
			Deer.Level();
			// Pass 0 sets no joystick names, so only the keyboard remains; pass 1 keeps the pad
			// from Level.
			if (pad == 0) Input.SetJoystickNames();
			Deer.Make();
			Host.Run(4.5f);
			Deer.Hold("key1right", 1f);
			Assert.True(Deer.X > 10f);
			Host.Run(0.5f);
			float x = Deer.X;
			Host.Run(0.5f);
			Assert.Equal(x, Deer.X, 3);
			Scene.NoErrors();
		}
	}

	[Fact]
	public void AJumpRisesAndEarnsExperienceAndTheSecondJumpNeedsJumpPower()
	{
		for (int power = 0; power < 2; power++)
		{
			Host.Reset();
			PlayerPrefs.SetInt("jumpPower1", power);
			Deer.Awake();
			Deer.Hold("p1jump", 0.2f);
			// A 0.2-second hold lifts the deer from 2.5 to above 4.
			Assert.True(Deer.Y > 4f);
			Deer.Hold("p1jump", 0.1f);
			// Each jump earns one experience. The second press, in the air, counts only with
			// jumpPower, so the total is 1 + power.
			Assert.Equal(1 + power, PlayerPrefs.GetInt("experience1"));
			Assert.NotNull(GameObject.Find("dust(Clone)"));
			Host.Run(2f);
			// After two seconds the deer is back on the floor at 2.5.
			Assert.Equal(2.5f, Deer.Y, 1);
			// Quick presses jump no more often than the ground jump and the second jump allow.
			for (int press = 0; press < 3; press++) Deer.Hold("p1jump", 0.02f);
			// Three quick presses earn 1 + power again, which doubles the total.
			Assert.Equal(2 * (1 + power), PlayerPrefs.GetInt("experience1"));
			Scene.NoErrors();
		}
	}

	/// Runs right by the stick for the given time (Awake connects a pad).
	static void RunRight(float seconds)
	{
		Input.SetAxis("p1horizontal", 1f);
		// The axis stays at 1 after this returns; callers zero it themselves when the deer must
		// stop.
		Host.Run(seconds);
	}

	[Fact]
	public void UnderWaterTheDeerSwimsWithUnlimitedJumps()
	{
		Host.Reset();
		Deer.Awake();
		// The trigger spans x -10 to 10 and y 0 to 20, enclosing the deer, which starts the
		// bubbles.
		Scene.Box("underwater", new Vector3(0f, 10f, 0.5f), new Vector3(20f, 20f, 10f), true);
		Host.Frame();
		Assert.True(Deer.Player.transform.Find("bubbles").GetComponent<ParticleSystem>().isPlaying);
		for (int i = 0; i < 3; i++) Deer.Hold("p1jump", 0.1f);
		// All three water jumps earn experience, even though jumpPower is unset here.
		Assert.True(PlayerPrefs.GetInt("experience1") >= 3);
		Scene.NoErrors();
	}

	[Fact]
	public void TheDashSpendsThreeEnergyHitsWhatItTouches()
	{
		Host.Reset();
		PlayerPrefs.SetInt("dashPower1", 1);
		Deer.Awake();
		objectHealth crate = Crate(6f, 1.5f);
		RunRight(0.3f);
		Deer.Hold("p1skill", 0.25f);
		// The dash costs 3 of the 10 energy and damages the crate at x 6 on the way.
		Assert.Equal(7f, Energy);
		Assert.True(crate.health < 10);
		Scene.NoErrors();
	}

	[Fact]
	public void WithoutDashPowerASmallAttackHopsForTwoEnergy()
	{
		Host.Reset();
		Deer.Awake();
		objectHealth crate = Crate(2.5f, 1.5f, "Enemy");
		RunRight(0.2f);
		float y = Deer.Y;
		Deer.Hold("p1skill", 0.1f);
		// Without dashPower the skill costs 2 energy, lifts the deer more than 0.3 and damages the
		// Enemy-tagged crate ahead.
		Assert.Equal(8f, Energy);
		Assert.True(Deer.Y > y + 0.3f);
		Assert.True(crate.health < 10);
	}

	[Fact]
	public void TheRazorHoofStompsFromTheAirAndBurstsOnLanding()
	{
		Host.Reset();
		PlayerPrefs.SetInt("razorPower1", 1);
		Deer.Awake();
		objectHealth crate = Crate(0f, 0.5f);
		Deer.Hold("p1jump", 0.2f);
		Deer.Hold("p1skill", 0.3f);
		// The stomp from the air costs 2 energy, hits the crate under the deer at x 0 and spawns
		// razorHit.
		Assert.Equal(8f, Energy);
		Assert.True(crate.health < 10);
		Assert.NotNull(GameObject.Find("razorHit(Clone)"));
	}

	[Fact]
	public void WithTooLittleEnergyTheSkillDoesNothing()
	{
		Host.Reset();
		PlayerPrefs.SetInt("dashPower1", 1);
		Deer.Awake();
		objectHealth crate = Crate(4f, 1.5f);
		// doEnergy with 9 leaves 1 energy (10 - 9), below the 3 a dash costs, so the skill neither
		// spends energy nor touches the crate.
		Deer.Player.SendMessage("doEnergy", 9f);
		RunRight(0.1f);
		Deer.Hold("p1skill", 0.1f);
		Assert.Equal(1f, Energy);
		Assert.Equal(10, crate.health);
	}

	[Fact]
	public void QuicksandSlowsTheRunAndABouncyPadThrowsTheDeerUp()
	{
		Host.Reset();
		Deer.Awake();
		// The sand trigger spans x -50 to 50 and y -2 to 4, covering the deer.
		Scene.Box("sand", new Vector3(0f, 1f, 0.5f), new Vector3(100f, 6f, 10f), true).tag = "quicksand";
		RunRight(1f);
		// In quicksand one second of running covers only 1 to 5 units, against more than 10 on
		// open ground.
		Assert.InRange(Deer.X, 1f, 5f);
		// Reset clears the sand before the bouncy-pad part runs in a fresh scene.
		Host.Reset();
		Deer.Awake();
		Scene.Box("pad", new Vector3(0f, 0.75f, 0.5f), new Vector3(2f, 1.5f, 10f), true).tag = "bouncy";
		Deer.Hold("p1jump", 0.1f);
		float top = 0f;
		// Ninety frames track the highest point the deer reaches; the pad throws it above 9.
		for (int i = 0; i < 90; i++) { Host.Frame(); top = Mathf.Max(top, Deer.Y); }
		Assert.True(top > 9f);
	}

	[Fact]
	public void OnIceTheDeerSlidesOnAfterTheStickIsLetGo()
	{
		Host.Reset();
		Deer.Awake();
		Scene.Box("ice", new Vector3(0f, 0f, 0.5f), new Vector3(200f, 1f, 10f), true);
		RunRight(2.5f);
		Input.SetAxis("p1horizontal", 0f);
		// 0.1 seconds after the stick is released, the deer still slides more than 2 units in the
		// next half second.
		Host.Run(0.1f);
		float x = Deer.X;
		Host.Run(0.5f);
		Assert.True(Deer.X > x + 2f);
	}

	[Fact]
	public void ItemsChangeTheMovementForTheirTime()
	{
		Host.Reset();
		Deer.Awake();
		foreach (string item in new[] { "usedCoffeebean", "usedLuck", "usedMoonflower" })
			Deer.Player.BroadcastMessage(item);
		Assert.Equal(3, PlayerPrefs.GetInt("luck1"));
		Assert.Equal("invisible", Deer.Player.tag);
		RunRight(1f);
		// With the items active the deer covers more than 17 units in a second from a standstill.
		// Once they wear off within 60 seconds, the same run covers 11 to 13.
		Assert.True(Deer.X > 17f);
		Input.SetAxis("p1horizontal", 0f);
		Host.Run(60f);
		Assert.Equal(0, PlayerPrefs.GetInt("luck1"));
		Assert.Equal("Player", Deer.Player.tag);
		float x = Deer.X;
		RunRight(1f);
		Assert.InRange(Deer.X - x, 11f, 13f);
		Scene.NoErrors();
	}

	[Fact]
	public void TheToadCurseSlowsTheDeerForTenSeconds()
	{
		Host.Reset();
		Deer.Awake();
		Deer.Player.SendMessage("turnToToad");
		Assert.Equal("frame0", Deer.Player.GetComponent<playerAnimator>().toadTextures[0].name);
		RunRight(1.5f);
		float x = Deer.X;
		Host.Run(1f);
		// While cursed, the mid-run speed is 8 to 11 units a second; once the ten seconds are over
		// it is 13 to 15.
		Assert.InRange(Deer.X - x, 8f, 11f);
		Host.Run(9f);
		x = Deer.X;
		Host.Run(1f);
		Assert.InRange(Deer.X - x, 13f, 15f);
		Scene.NoErrors();
	}

	[Fact]
	public void WebsTalkingKnockbacksTheEagleAndDoorsTakeControlAwayUntilTheyEnd()
	{
		Host.Reset();
		Deer.Awake();
		Deer.Player.SendMessage("caughtInWeb");
		// The stick stays held right for the rest of this case. Each unchanged x shows that a
		// message took control away, and each gain shows that control came back.
		RunRight(2.5f);
		// The web holds the deer in place for at least 2.5 seconds, and it is free by 3.
		Assert.Equal(0f, Deer.X, 3);
		Host.Run(0.5f);
		Assert.True(Deer.X > 1f);
		Deer.Player.SendMessage("startedTalking");
		float x = Deer.X;
		Host.Run(1f);
		Assert.Equal(x, Deer.X, 3);
		Deer.Player.SendMessage("stoppedTalking");
		Host.Run(0.5f);
		Assert.True(Deer.X > x + 1f);
		x = Deer.X;
		Deer.Player.SendMessage("knockbackLeft");
		Host.Run(0.5f);
		// Knockback throws the deer more than a unit left even with the stick held right.
		Assert.True(Deer.X < x - 1f);
		x = Deer.X;
		Host.Run(1.5f);
		Assert.True(Deer.X > x + 1f);
		Deer.Player.SendMessage("grabbedByEagle");
		x = Deer.X;
		Host.Run(1f);
		Assert.Equal(x, Deer.X, 3);
		Deer.Player.SendMessage("eagleLetGo");
		Host.Run(0.5f);
		Assert.True(Deer.X > x + 1f);
		Deer.Player.SendMessage("usedDoor");
		x = Deer.X;
		Host.Run(0.4f);
		// A door holds the deer still for about 0.4 seconds; it moves again before 0.9.
		Assert.Equal(x, Deer.X, 1);
		Host.Run(0.5f);
		Assert.True(Deer.X > x + 1f);
	}

	[Fact]
	public void GrowingUpSwapsTheSpritesAndSpeedAndSavesTheStage()
	{
		Host.Reset();
		Deer.Awake(0);
		Deer.Player.SendMessage("gotExp", 100);
		// 100 experience grows stage 0 to stage 1 at once and spawns growRay under the deer.
		Assert.Equal(1, PlayerPrefs.GetInt("deerType1"));
		Assert.NotNull(GameObject.Find("Player/growRay(Clone)"));
		Host.Run(1.5f);
		// After 1.5 seconds the new stage's height scale of 2.2, its power limit of 2 and its teen
		// idle frame are in place.
		Assert.Equal(2.2f, Deer.Player.transform.localScale.y, 3);
		Assert.Equal(2, PlayerPrefs.GetInt("powerLimit1"));
		Assert.Same(Deer.Player.GetComponent<playerAnimator>().teenIdle[0], Deer.Player.GetComponent<Renderer>().material.mainTexture);
		Scene.NoErrors();
	}

	[Fact]
	public void DarkKarmaTintsTheDeerAndLightKarmaLightsTheHalo()
	{
		Host.Reset();
		Deer.Awake();
		PlayerPrefs.SetFloat("darkKarma1", 60f);
		PlayerPrefs.SetFloat("lightKarma1", 20f);
		Host.Run(1.1f);
		// Dark karma 60 drops the green channel to 0.7. Light karma 135 brings blue to full and
		// the halo to half alpha.
		Assert.Equal(0.7f, Deer.Player.GetComponent<Renderer>().material.color.g, 3);
		PlayerPrefs.SetFloat("lightKarma1", 135f);
		Host.Run(1.1f);
		Assert.Equal(1f, Deer.Player.GetComponent<Renderer>().material.color.b, 3);
		Assert.Equal(0.5f, GameObject.Find("Player/halo").GetComponent<Renderer>().material.color.a, 3);
	}

	[Fact]
	public void TheCheatKeysWorkOnlyWithUseCheats()
	{
		for (int on = 0; on < 2; on++)
		{
			Host.Reset();
			Deer.Awake();
			// Holding h and p for one frame sets razorPower1 to 1 and lightPowerRank1 to 5 only
			// when useCheats is set; otherwise both stay 0.
			Deer.Player.GetComponent<playerControls>().useCheats = on == 1;
			Input.SetKey("h", true);
			Input.SetKey("p", true);
			Host.Frame();
			Assert.Equal(on, PlayerPrefs.GetInt("razorPower1"));
			Assert.Equal(on * 5, PlayerPrefs.GetInt("lightPowerRank1"));
		}
	}

	[Fact]
	public void AZoomZoneOffsetsAndPullsBackTheCameraUntilTheDeerLeaves()
	{
		Host.Reset();
		Deer.Awake();
		// The zone spans x 4 to 8 and y -1 to 5.
		Scene.Box("zone", new Vector3(6f, 2f, 0.5f), new Vector3(4f, 6f, 10f), true).AddComponent<zoomtrigger>().yOffset = 5f;
		Host.Frame();
		RunRight(0.5f);
		Input.SetAxis("p1horizontal", 0f);
		Host.Run(3f);
		Assert.InRange(Deer.X, 4f, 8f);
		// Inside the zone the camera pulls back from z -20 to -40 and rises to the deer's y plus
		// the yOffset of 5.
		Assert.Equal(-40f, Deer.Cam.transform.position.z, 0);
		Assert.Equal(Deer.Y + 5f, Deer.Cam.transform.position.y, 1);
		RunRight(1f);
		Input.SetAxis("p1horizontal", 0f);
		Host.Run(3f);
		// Once the deer leaves on the right, the camera returns to z -20 and centres on its x.
		Assert.Equal(-20f, Deer.Cam.transform.position.z, 0);
		Assert.Equal(Deer.X, Deer.Cam.transform.position.x, 1);
		Scene.NoErrors();
	}

	[Fact]
	public void LayersFollowTheCameraAndParallaxLayersDriftAndWrap()
	{
		Host.Reset();
		Deer.Awake();
		GameObject sky = Scene.Make("sky", typeof(cameraFollow));
		parallax hills = Scene.Make("hills", typeof(Renderer), typeof(parallax)).GetComponent<parallax>();
		hills.randomTextures = Scene.Textures(2, "frame");
		hills.canScroll = true;
		// The hills start at x -399.8 and end past 399 within a second, so scrolling wrapped them.
		// Their y ends at the camera's y plus the starting 3.
		hills.transform.position = new Vector3(-399.8f, 3f, 50f);
		Host.Run(1f);
		Assert.Equal(Deer.Cam.transform.position.x, sky.transform.position.x, 3);
		Assert.Equal(Deer.Cam.transform.position.y + 3f, hills.transform.position.y, 3);
		Assert.True(hills.transform.position.x > 399f);
		Assert.NotNull(hills.GetComponent<Renderer>().material.mainTexture);
	}

	[Fact]
	public void APlatformCarriesTheDeerThatLandsOnItAndPlatformFollowMovesItsObject()
	{
		Host.Reset();
		Deer.Awake();
		// The solid lift spans y 0.75 to 1.25; its child trigger "top" spans y 1 to 2.
		GameObject lift = Scene.Box("lift", new Vector3(0f, 1f, 0.5f), new Vector3(3f, 0.5f, 10f));
		Scene.Box("top", new Vector3(0f, 1.5f, 0.5f), new Vector3(3f, 1f, 10f), true).transform.parent = lift.transform;
		lift.transform.Find("top").gameObject.AddComponent<platformMover>();
		GameObject rail = Scene.Make("rail", typeof(platformFollow));
		rail.GetComponent<platformFollow>().@object = lift;
		rail.GetComponent<platformFollow>().yOffset = 1f;
		// Dropped from 12, the deer lands on the lift and is parented to "top" within a second.
		Deer.Player.transform.position = new Vector3(0f, 12f, 0.5f);
		Host.Run(1f);
		Assert.Same(lift.transform.Find("top"), Deer.Player.transform.parent);
		// Moving the rail to x 10 drags the lift to x 10, and the parented deer with it.
		rail.transform.position = new Vector3(10f, 0f, 0f);
		Host.Run(0.5f);
		Assert.Equal(10f, Deer.X, 1);
		Scene.NoErrors();
	}

	[Fact]
	public void TheDeerPushesARigidbodyItWalksIntoAndLayerCollisionsAreIgnoredAsSet()
	{
		Host.Reset();
		Deer.Awake();
		GameObject rock = Scene.Box("rock", new Vector3(3f, 1f, 0.5f), new Vector3(1f, 2f, 1f));
		rock.AddComponent<Rigidbody>();
		GameObject log = Scene.Box("log", new Vector3(-3f, 1f, 0.5f), new Vector3(1f, 2f, 1f));
		// Layer 9 on the log, with ignoreLayerCollision's secondLayer 9, lets the deer walk
		// through the log at x -3 to past -4. The rock's Rigidbody, by contrast, is pushed past
		// 3.5.
		log.layer = 9;
		Scene.Make("layers", typeof(ignoreLayerCollision)).GetComponent<ignoreLayerCollision>().secondLayer = 9;
		RunRight(1f);
		Assert.True(rock.transform.position.x > 3.5f);
		Input.SetAxis("p1horizontal", -1f);
		Host.Run(1.5f);
		Assert.True(Deer.X < -4f);
		Scene.NoErrors();
	}
}
