/*
 * Builds scenes in save slot 1 with a player deer, does that court hearts and fawns that follow,
 * swim, sit, eat, grow and die. Level sets the slot prefs and seed and makes GUI,
 * achievementManager, the tutorial box, the ground and the player with a wider reach trigger.
 * FawnPrefab and Doe assemble the prefabs, and Fawn instantiates a fresh prefab each call. Tests
 * drive time with Host and read back PlayerPrefs, renderer textures and scene objects.
 */
using UnityEngine;
using Xunit;

/// The doe, the heart and the fawn, laid out as mainLevel holds them (slot 1).
public class FamilyTests
{
	/// "GUI", "achievementManager", "tutorialBox", the ground and the player, a grown deer
	/// with a trigger a fawn notices it by.
	static GameObject Level(Vector3 player)
	{
		PlayerPrefs.SetInt("saveNum", 1);
		// deerType1 2 is the grown type that can court. The courting test later sets 0 to make the
		// player a fawn.
		PlayerPrefs.SetInt("deerType1", 2);
		Random.InitState(3);
		Scene.Make("GUI");
		Scene.Make("achievementManager", typeof(achievementManager));
		KarmaTests.TutorialBox();
		// The ground's top is at y -0.5, and it is 10 deep so every object on z 0.5 stands on it.
		Scene.Box("ground", new Vector3(0f, -1f, 0.5f), new Vector3(400f, 1f, 10f), false);
		GameObject deer = Scene.Box("Deer", player, new Vector3(1f, 2f, 1f), false, "Player");
		// The reach trigger is 3 wide and tagged Player like the body, so the player counts as
		// near from up to 1.5 units away.
		Scene.Box("reach", player, new Vector3(3f, 2f, 1f), true, "Player").transform.parent = deer.transform;
		return deer;
	}

	/// A fawn as its prefab holds it: controller, splash, sprite sets, health.
	static GameObject FawnPrefab()
	{
		GameObject f = new GameObject("BabyDeer");
		f.tag = "Friendly";
		GameObject splash = Scene.Child(f, "splash", typeof(ParticleSystem));
		Host.Prefab(f);
		f.AddComponent<CharacterController>();
		f.AddComponent<Renderer>();
		f.AddComponent<babyDeer>().splash = splash;
		babyAnimator an = f.AddComponent<babyAnimator>();
		// The chained assignments share arrays: 2 idle frames, 4 for walk, run and jump, and 5
		// each for sit and eat.
		an.idleTextures = an.idleTextures2 = Scene.Textures(2);
		an.walkTextures = an.walkTextures2 = an.runTextures = an.runTextures2 = Scene.Textures(4);
		an.jumpTextures = an.jumpTextures2 = Scene.Textures(4);
		an.sitTextures = Scene.Textures(5);
		an.eatTextures = Scene.Textures(5);
		an.growParticle = Scene.Prefab("growRay");
		// The death test counts two "fawnDeath(Clone)" objects, one for each dead fawn.
		f.AddComponent<babyHealth>().deathAnimation = Scene.Prefab("fawnDeath");
		return f;
	}

	static GameObject Fawn(Vector3 at)
	{
		// Each call builds a new prefab and instantiates it at the given point. The cast is needed
		// because Instantiate returns an Object.
		return (GameObject)Object.Instantiate(FawnPrefab(), at, Quaternion.identity);
	}

	/// A doe with its heart, the light ray and the fawn it brings.
	static GameObject Doe(Vector3 at, bool starting = false)
	{
		GameObject d = Scene.Make("DeerFriendlyFemale", typeof(CharacterController), typeof(Renderer));
		d.transform.position = at;
		deerAnimator an = d.AddComponent<deerAnimator>();
		an.idleTextures = Scene.Textures(3);
		an.walkTextures = Scene.Textures(4);
		femaleDeer doe = d.AddComponent<femaleDeer>();
		doe.startingDeer = starting;
		GameObject h = Scene.Child(d, "heart", typeof(Renderer), typeof(ParticleSystem), typeof(AudioSource), typeof(heart));
		// The heart sits 1 unit above the doe.
		h.transform.localPosition = new Vector3(0f, 1f, 0f);
		heart hr = h.GetComponent<heart>();
		hr.textures = Scene.Textures(5);
		GameObject ray = new GameObject("lightRay");
		Light light = Scene.Child(ray, "x", typeof(Light)).GetComponent<Light>();
		ray.AddComponent<Renderer>();
		ray.AddComponent<AudioSource>();
		// The light ray becomes the heart's prefab, with its Light on a child named x, which the
		// courting test reads through lightRay(Clone)/x.
		hr.lightRay = Host.Prefab(ray);
		ray.AddComponent<lightrayfader>().rayLight = light;
		// The heart gets its own fawn prefab to bring at birth.
		hr.babyDeer = FawnPrefab();
		doe.heart = h;
		return d;
	}

	[Fact]
	public void TheStartingDoeAppearsOncePerSlot()
	{
		Host.Reset();
		Level(new Vector3(-10f, 0.5f, 0.5f));
		GameObject first = Doe(new Vector3(0f, 1f, 0.5f), true);
		Host.Frame();
		// The first starting doe marks slot 1 as begun and stays.
		Assert.Equal(1, PlayerPrefs.GetInt("isBeginning1"));
		Assert.True(first != null);
		GameObject again = Doe(new Vector3(0f, 1f, 0.5f), true);
		Host.Frame();
		// A second starting doe in the same slot is destroyed on its first frame.
		Assert.True(again == null);
		Scene.NoErrors();
	}

	[Fact]
	public void CourtingADoeAsAGrownDeerGrowsTheHeartUntilAFawnIsBorn()
	{
		Host.Reset();
		Level(new Vector3(1.5f, 0.5f, 0.5f));
		PlayerPrefs.SetInt("gameMode1", 1);
		// playerX1 12 is the value the birth copies into saveX1.
		PlayerPrefs.SetFloat("playerX1", 12f);
		GameObject doe = Doe(new Vector3(0f, 0.6f, 0.5f));
		heart h = doe.transform.Find("heart").GetComponent<heart>();
		Host.Run(4.5f);
		Assert.True(h.GetComponent<Renderer>().enabled);
		// After 4.5 s close by, the heart is visible and shows its last texture, index 4 of 5, but
		// no fawn yet.
		Assert.Same(h.textures[4], h.GetComponent<Renderer>().material.mainTexture);
		Assert.Null(GameObject.Find("babyDeer"));
		// 0.8 s more, 5.3 s in all, brings the fawn, hides the heart and lights the ray.
		Host.Run(0.8f);
		GameObject fawn = GameObject.Find("babyDeer");
		Assert.NotNull(fawn);
		Assert.False(h.GetComponent<Renderer>().enabled);
		Assert.Equal(12f, PlayerPrefs.GetFloat("saveX1"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstBaby1"));
		Assert.True(GameObject.Find("lightRay(Clone)/x").GetComponent<Light>().intensity > 0f);
		Host.Run(1.2f);
		// 1.2 s after the birth the tutorial box shows its line for this event.
		Assert.Equal("你死后将如婴儿一般重生！", GameObject.Find("tutorialBox/line1").GetComponent<GUIText>().text);
		Scene.NoErrors();
	}

	[Fact]
	public void LeavingTheDoeResetsTheHeartAndAFawnCannotCourt()
	{
		Host.Reset();
		GameObject deer = Level(new Vector3(1.5f, 0.5f, 0.5f));
		heart h = Doe(new Vector3(0f, 0.6f, 0.5f)).transform.Find("heart").GetComponent<heart>();
		Host.Run(3f);
		deer.transform.position = new Vector3(-40f, 0.5f, 0.5f);
		// Stepping 40 units away hides the heart.
		Host.Run(0.5f);
		Assert.False(h.GetComponent<Renderer>().enabled);
		deer.transform.position = new Vector3(h.transform.position.x + 1.5f, 0.5f, 0.5f);
		// 3 s back at the doe is short of the 5.3 s birth, so courting restarts from the
		// beginning.
		Host.Run(3f);
		Assert.Null(GameObject.Find("babyDeer"));
		// deerType1 0 makes the player a fawn, and then even 6 s beside the doe shows no heart and
		// brings no fawn.
		PlayerPrefs.SetInt("deerType1", 0);
		deer.transform.position = new Vector3(-40f, 0.5f, 0.5f);
		Host.Run(0.5f);
		deer.transform.position = new Vector3(h.transform.position.x + 1.5f, 0.5f, 0.5f);
		Host.Run(6f);
		Assert.False(h.GetComponent<Renderer>().enabled);
		Assert.Null(GameObject.Find("babyDeer"));
	}

	[Fact]
	public void TheFawnFollowsAndJumpsAWallOnTheWay()
	{
		Host.Reset();
		Level(new Vector3(14f, 0.5f, 0.5f));
		// The log spans x 2.5 to 3.5 with its top at y 0.5, between the fawn at x 0 and the player
		// at x 14.
		Scene.Box("log", new Vector3(3f, 0f, 0.5f), new Vector3(1f, 1f, 10f), false);
		GameObject fawn = Fawn(new Vector3(0f, 0.55f, 0.5f));
		float top = 0f;
		for (int i = 0; i < 180; i++)
		{
			Host.Frame();
			top = Mathf.Max(top, fawn.transform.position.y);
		}
		// The fawn rises above y 1.2, over the log, and ends past x 4.
		Assert.True(top > 1.2f);
		Assert.True(fawn.transform.position.x > 4f);
		Scene.NoErrors();
	}

	[Fact]
	public void TheFawnSwimsUpInWater()
	{
		Host.Reset();
		Level(new Vector3(2f, 0.5f, 0.5f));
		// The water trigger spans y -1 to 7, so the fawn starts inside it.
		Scene.Box("underwater", new Vector3(0f, 3f, 0.5f), new Vector3(20f, 8f, 10f), true);
		GameObject fawn = Fawn(new Vector3(0f, 0.55f, 0.5f));
		float top = 0f;
		for (int i = 0; i < 60; i++)
		{
			Host.Frame();
			top = Mathf.Max(top, fawn.transform.position.y);
		}
		Assert.True(fawn.transform.Find("splash").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(top > 1f);
		Scene.NoErrors();
	}

	[Fact]
	public void TheFawnSitsAndStandsOnTheUpInputWhenNear()
	{
		Host.Reset();
		Level(new Vector3(1f, 0.5f, 0.5f));
		GameObject fawn = Fawn(new Vector3(0f, 0.55f, 0.5f));
		babyAnimator an = fawn.GetComponent<babyAnimator>();
		Host.Run(0.5f);
		// Each press of key1down near the player toggles sitting, so the second press after a
		// release leaves the sit frame.
		Input.SetButton("key1down", true);
		Host.Frame();
		Assert.Same(an.sitTextures[0], fawn.GetComponent<Renderer>().material.mainTexture);
		Input.SetButton("key1down", false);
		Host.Frame();
		Input.SetButton("key1down", true);
		Host.Frame();
		Assert.NotSame(an.sitTextures[0], fawn.GetComponent<Renderer>().material.mainTexture);
		Scene.NoErrors();
	}

	[Fact]
	public void TheFawnEatsAndGrowsEveryFiveFoods()
	{
		Host.Reset();
		Level(new Vector3(1f, 0.5f, 0.5f));
		GameObject fawn = Fawn(new Vector3(0f, 0.55f, 0.5f));
		Host.Run(0.5f);
		// One point of damage first, so the foods that follow raise health.
		fawn.SendMessage("OnDamage", 1);
		for (int i = 0; i < 5; i++)
		{
			// Each berry is a Food-tagged trigger on the fawn's current position, and 0.3 s passes
			// before the next one.
			Scene.Box("berry", fawn.transform.position, new Vector3(0.5f, 0.5f, 0.5f), true, "Food");
			Host.Run(0.3f);
		}
		Assert.Equal(5, fawn.GetComponent<babyHealth>().health);
		Host.Run(0.7f);
		// 0.7 s after the fifth food there are three growRay clones.
		Assert.Equal(3, Scene.CountNamed("growRay(Clone)"));
		fawn.SendMessage("setBlock");
		// After growing, setBlock records babyType1 as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("babyType1"));
		Scene.NoErrors();
	}

	[Fact]
	public void TheFifthFawnSetsFamilyMan()
	{
		Host.Reset();
		Level(new Vector3(10f, 0.5f, 0.5f));
		// From 3, each fawn made adds one: the first brings 4 with familyMan still 0, the second
		// brings 5 and sets it. The counts are set when the fawn is made, with no frame run.
		PlayerPrefs.SetInt("babyDeerCount1", 3);
		Fawn(new Vector3(0f, 0.55f, 0.5f));
		Assert.Equal(0, PlayerPrefs.GetInt("familyMan"));
		Fawn(new Vector3(-2f, 0.55f, 0.5f));
		Assert.Equal(5, PlayerPrefs.GetInt("babyDeerCount1"));
		Assert.Equal(1, PlayerPrefs.GetInt("familyMan"));
		Scene.NoErrors();
	}

	[Fact]
	public void TheFawnBecomesYourNextLife()
	{
		Host.Reset();
		Level(new Vector3(320f, 0.5f, 0.5f));
		PlayerPrefs.SetInt("gameMode1", 1);
		GameObject fawn = Fawn(new Vector3(290f, 0.55f, 0.5f));
		Host.Frame();
		// The fawn is given block 17 and then told to take over as the next life.
		fawn.SendMessage("receiveId", 17);
		fawn.BroadcastMessage("setBlock", SendMessageOptions.DontRequireReceiver);
		Host.Run(0.6f);
		Assert.Equal(0, PlayerPrefs.GetInt("babyType1"));
		// babyType1 is written as 0, not just missing.
		Assert.True(PlayerPrefs.HasKey("babyType1"));
		Assert.Equal(17, PlayerPrefs.GetInt("playerBlock1"));
		// The fawn's x of 290 becomes both the player position and the save position, and block 17
		// goes to both block keys.
		Assert.Equal(290f, PlayerPrefs.GetFloat("playerX1"), 1);
		Assert.Equal(290f, PlayerPrefs.GetFloat("saveX1"), 1);
		Assert.Equal(17, PlayerPrefs.GetInt("saveBlock1"));
		Scene.NoErrors();
	}

	[Fact]
	public void AFawnDiesAfterItsHitsOrInSpikes()
	{
		Host.Reset();
		Level(new Vector3(10f, 0.5f, 0.5f));
		GameObject hit = Fawn(new Vector3(0f, 0.55f, 0.5f));
		GameObject spiked = Fawn(new Vector3(-3f, 0.55f, 0.5f));
		Host.Frame();
		// Four 1-point hits leave the fawn alive and a fifth kills it, while a single spikeHit
		// kills the other.
		for (int i = 0; i < 4; i++) hit.SendMessage("OnDamage", 1);
		Host.Frame();
		Assert.True(hit != null);
		hit.SendMessage("OnDamage", 1);
		spiked.SendMessage("spikeHit");
		Host.Frame();
		Assert.True(hit == null && spiked == null);
		Assert.Equal(2, Scene.CountNamed("fawnDeath(Clone)"));
		Scene.NoErrors();
	}

	[Fact]
	public void TheDoeRunsOffFromLavender()
	{
		Host.Reset();
		Level(new Vector3(-50f, 0.5f, 0.5f));
		// Host.Prefab turns a whole built doe into the prefab spawnDeer uses.
		GameObject doe = Host.Prefab(Doe(new Vector3(0f, 0f, 0f)));
		Scene.Make("lavender").AddComponent<spawnDeer>().deer = doe;
		Host.Run(0.3f);
		GameObject spawned = GameObject.Find("DeerFriendlyFemale(Clone)");
		// The spawned doe appears at x 20.
		Assert.Equal(20f, spawned.transform.position.x, 0);
		Host.Run(2.5f);
		// Within 2.5 s it walks left, below x 15, shown with a walk frame and flipped to
		// localScale.x -2.5.
		Assert.True(spawned.transform.position.x < 15f);
		Assert.Equal(-2.5f, spawned.transform.localScale.x);
		Assert.Contains(spawned.GetComponent<Renderer>().material.mainTexture, doe.GetComponent<deerAnimator>().walkTextures);
		Scene.NoErrors();
	}
}
