/*
 * Tests the player's stats from start to finish. Each test resets the host, builds a level and a
 * deer through the Deer helpers, and advances simulated time with Host.Run. It then checks the
 * saved PlayerPrefs keys, the scales of the bars under GUI/Bars, the tags on the deer and the
 * scenes that a death loads. Every key these tests read or write ends in 1, as in "health1".
 * Damage is ignored in the opening seconds, so each test waits before hurting the deer. Die and
 * WithPowers are the shared steps for the death and revive cases.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// Stats, death and life essence, each job through playerHealth, the HUD scripts and the faders,
/// on the level Deer lays out.
public class PlayerStatsTests
{
	/// <summary>
	/// Looked up afresh on each use, so it follows whichever player Deer holds after a reset.
	/// </summary>
	static playerHealth Stats { get { return Deer.Player.GetComponent<playerHealth>(); } }

	/// <summary>
	/// Reads a bar's horizontal scale, which the tests treat as the fill fraction: health 4 of 10
	/// gives 0.4.
	/// </summary>
	static float Bar(string name) { return GameObject.Find("GUI/Bars/" + name).transform.localScale.x; }

	/// The deer with its powers script, which keeps the skull of life essences (item 16).
	static void WithPowers(int essences)
	{
		// Set before the level is built so the deer starts with this many essences; later checks
		// read the same key back after a revive or a pickup.
		PlayerPrefs.SetInt("lifeEssence1", essences);
		Deer.Level();
		Deer.Make();
		GameObject skull = Scene.Prefab("deerskull", typeof(GUITexture), typeof(deerSkull));
		skull.GetComponent<deerSkull>().skullParticle = Scene.Prefab("skullGlow");
		skull.GetComponent<deerSkull>().amountText = Scene.Child(skull, "amount", typeof(GUIText)).GetComponent<GUIText>();
		// Sixteen slots with the skull in the last one, index 15.
		GameObject[] items = new GameObject[16];
		items[15] = skull;
		Deer.Player.AddComponent<playerPowers>().items = items;
		// 5.5 s passes the opening seconds in which damage is ignored, so a Die right after really
		// kills the deer.
		Host.Run(5.5f);
	}

	/// Brings health to zero once damage is allowed, and lets the death run.
	static List<string> Die(float seconds = 8f)
	{
		// Started before the hit so the returned list, which the tests compare with a single scene
		// name, covers what this death loaded.
		List<string> loaded = Scene.Loads();
		// 10 damage empties a full health of 10 in one hit.
		Deer.Player.SendMessage("OnDamage", 10);
		Host.Run(seconds);
		return loaded;
	}

	[Fact]
	public void TheStatsLoadFromTheSlotAndTheBarsShowThem()
	{
		Host.Reset();
		PlayerPrefs.SetInt("health1", 4);
		PlayerPrefs.SetFloat("hunger1", 6f);
		Deer.Level();
		// Set again after Deer.Level so these values are in the slot when Deer.Make creates the
		// player, whatever the level setup stored.
		PlayerPrefs.SetInt("health1", 4);
		PlayerPrefs.SetFloat("hunger1", 6f);
		Deer.Make();
		Host.Run(0.3f);
		// Bars scale as value over 10: health 4 gives 0.4 and hunger 6 gives 0.6.
		Assert.Equal(0.4f, Bar("health"), 2);
		Assert.Equal(0.6f, Bar("hunger"), 2);
		Assert.Equal(0.415f, GameObject.Find("GUI/Bars/health").transform.localPosition.x, 3);
		Scene.NoErrors();
	}

	[Fact]
	public void HungerFallsEveryTwelveSecondsAndStarvingHurts()
	{
		Host.Reset();
		Deer.Awake();
		Host.Run(8f);
		// Eight seconds in, the saved hunger is already one step below its full 10.
		Assert.Equal(9f, PlayerPrefs.GetFloat("hunger1"));
		// With half a point left, the next step would reach -0.5; the checks below show it stops
		// at zero with an empty bar.
		Stats.hunger = 0.5f;
		Host.Run(12f);
		Assert.Equal(0f, PlayerPrefs.GetFloat("hunger1"));
		Assert.Equal(0f, Bar("hunger"), 2);
		// Starving for 10.5 s more costs one health point, and the green channel of the hunger
		// backdrop moves off 0.5.
		Host.Run(10.5f);
		Assert.Equal(9, Stats.health);
		Assert.NotEqual(0.5f, GameObject.Find("GUI/Bars/hungerBg").GetComponent<GUITexture>().color.g);
		Scene.NoErrors();
	}

	[Fact]
	public void HealthAndEnergyComeBackAndAreSaved()
	{
		Host.Reset();
		PlayerPrefs.SetInt("dashPower1", 1);
		Deer.Awake();
		Host.Run(1f);
		// 5 damage leaves health 5 and 4 spent energy leaves 6; after 1.6 s each has gained one
		// point (6 and 7), and 6.5 s more brings both to the cap of 10.
		Deer.Player.SendMessage("OnDamage", 5);
		Deer.Player.SendMessage("doEnergy", 4f);
		Host.Run(1.6f);
		Assert.Equal(6, PlayerPrefs.GetInt("health1"));
		Assert.Equal(7f, PlayerPrefs.GetFloat("energy1"));
		Host.Run(6.5f);
		Assert.Equal(10, PlayerPrefs.GetInt("health1"));
		Assert.Equal(10f, PlayerPrefs.GetFloat("energy1"));
		Assert.Equal(1f, Bar("energy"), 2);
		Scene.NoErrors();
	}

	[Fact]
	public void DamageHurtsOnceInATenthOfASecondButNotInTheFirstSeconds()
	{
		Host.Reset();
		Deer.Level();
		Deer.Make();
		Host.Run(1f);
		// One second in, the hit is ignored and health stays 10.
		Deer.Player.SendMessage("OnDamage", 3);
		Assert.Equal(10, Stats.health);
		Host.Run(5f);
		// Two hits in the same frame count once, 10 - 3 = 7; a third hit 0.2 s later lands, giving
		// 4, which the bar shows as 0.4.
		Deer.Player.SendMessage("OnDamage", 3);
		Deer.Player.SendMessage("OnDamage", 3);
		Assert.Equal(7, Stats.health);
		Host.Run(0.2f);
		Deer.Player.SendMessage("OnDamage", 3);
		Assert.Equal(4, Stats.health);
		Host.Run(0.3f);
		Assert.Equal(0.4f, Bar("health"), 2);
		Scene.NoErrors();
	}

	[Fact]
	public void FoodFillsHungerAndExperienceIsSaved()
	{
		Host.Reset();
		PlayerPrefs.SetFloat("hunger1", 3f);
		Deer.Level();
		// Repeated after Deer.Level, as in the first test, so Deer.Make sees hunger 3.
		PlayerPrefs.SetFloat("hunger1", 3f);
		Deer.Make();
		Host.Run(5f);
		// 9 food on top of hunger 3 would make 12; the check shows it capped at 10 with a full
		// bar.
		Deer.Player.SendMessage("gotFood", 9);
		Deer.Player.SendMessage("gotExp", 50);
		Host.Run(0.3f);
		Assert.Equal(10f, Stats.hunger);
		Assert.Equal(1f, Bar("hunger"), 2);
		Assert.Equal(50, PlayerPrefs.GetInt("experience1"));
		// With 50 experience, the bar frame's texture is expected to be the one named frame1.
		Assert.Equal("frame1", GameObject.Find("GUI/Bars").GetComponent<GUITexture>().texture.name);
		Scene.NoErrors();
	}

	[Fact]
	public void DyingWithAFawnContinuesAsTheFawn()
	{
		Host.Reset();
		PlayerPrefs.SetInt("babyType1", 2);
		Deer.Awake();
		// A Friendly-tagged babyDeer 30 units away, with babyType1 set to 2, is the fawn: the
		// death sets deerType1 to 2, resets health to 10 and tags the old deer invisible.
		Scene.Make("babyDeer").tag = "Friendly";
		GameObject.Find("babyDeer").transform.position = new Vector3(30f, 1f, 0f);
		Host.Run(1f);
		List<string> loaded = Die();
		Assert.Equal(new[] { "deathScene" }, loaded);
		Assert.Equal(2, PlayerPrefs.GetInt("deerType1"));
		Assert.Equal(10, PlayerPrefs.GetInt("health1"));
		Assert.Equal("invisible", Deer.Player.tag);
		Scene.NoErrors();
	}

	[Fact]
	public void DyingWithLightKarmaGoesToTheDeathSceneAndDarkKarmaToPunishment()
	{
		Host.Reset();
		PlayerPrefs.SetFloat("darkKarma1", 1f);
		PlayerPrefs.SetFloat("lightKarma1", 9f);
		Deer.Awake();
		Host.Run(1f);
		// Light karma 9 against dark 1 loads deathScene and leaves lightKarma1 at 1.
		Assert.Equal(new[] { "deathScene" }, Die());
		Assert.Equal(1f, PlayerPrefs.GetFloat("lightKarma1"));
		Host.Reset();
		// Second case: dark karma 9 loads punish, and the 4 in lastKill1 is copied into
		// reincarnationType1.
		PlayerPrefs.SetFloat("darkKarma1", 9f);
		PlayerPrefs.SetInt("lastKill1", 4);
		Deer.Awake();
		Host.Run(1f);
		Assert.Equal(new[] { "punish" }, Die());
		Assert.Equal(4, PlayerPrefs.GetInt("reincarnationType1"));
	}

	[Fact]
	public void AHardcoreDeathWithoutFawnOrKarmaEndsTheGame()
	{
		Host.Reset();
		Deer.Awake();
		// A MainTerrain child under Generators is laid out; with no fawn or karma set, the death
		// loads mainMenu and sets playerBlock1 to -1.
		Scene.Child(GameObject.Find("Generators"), "MainTerrain");
		Host.Run(1f);
		Assert.Equal(new[] { "mainMenu" }, Die());
		Assert.Equal(-1, PlayerPrefs.GetInt("playerBlock1"));
		Scene.NoErrors();
	}

	[Fact]
	public void ALifeEssenceRevivesInPlace()
	{
		Host.Reset();
		WithPowers(1);
		GUITexture flash = GameObject.Find("GUI/essenceFader").GetComponent<GUITexture>();
		Assert.NotNull(GameObject.Find("deerskull(Clone)"));
		// 1.5 s into the death the deer is tagged dead and the flash is at half alpha; 3.5 s later
		// it is Player again, the one essence is spent, health is full and the flash is under 0.1.
		Die(1.5f);
		Assert.Equal("dead", Deer.Player.tag);
		Assert.Equal(0.5f, flash.color.a, 2);
		Host.Run(3.5f);
		Assert.Equal("Player", Deer.Player.tag);
		Assert.Equal(0, PlayerPrefs.GetInt("lifeEssence1"));
		Assert.Equal(10, Stats.health);
		Assert.True(flash.color.a < 0.1f);
		Assert.Equal("", Application.loadedLevelName);
		Scene.NoErrors();
	}

	[Fact]
	public void ARevivedDeerHasFullHealthAndMovesOnlyOnceRevived()
	{
		Host.Reset();
		WithPowers(1);
		// 6 damage leaves health 4, so the 10 after the revive is a reset and not the health the
		// deer had left.
		Deer.Player.SendMessage("OnDamage", 6);
		Host.Run(0.2f);
		// Right is held through the whole death: X stays at 0 while the deer is dead, and only 0.5
		// s after the revive has it moved past 1.
		Input.SetAxis("p1horizontal", 1f);
		Die(4.4f);
		Assert.Equal(0f, Deer.X, 3);
		Host.Run(0.5f);
		Assert.Equal(10, Stats.health);
		Assert.True(Deer.X > 1f);
		Scene.NoErrors();
	}

	[Fact]
	public void AMultiplayerDeathShowsTheSpectatorLabel()
	{
		Host.Reset();
		// Running as a server makes this a multiplayer death: the spectating label turns on, the
		// Player object is gone and a death particle remains.
		Network.InitializeServer(4, 25000, false);
		GUIText label = Scene.Child(Scene.Make("multiplayerGUI"), "spectating", typeof(GUIText)).GetComponent<GUIText>();
		Deer.Level();
		Deer.Make(5f);
		Host.Run(5.5f);
		Assert.False(label.enabled);
		Die(3.5f);
		Assert.True(label.enabled);
		// playerDistance is expected to be 25, to one decimal place.
		Assert.Equal(25f, PlayerPrefs.GetFloat("playerDistance"), 1);
		Assert.True(GameObject.Find("Player") == null);
		Assert.NotNull(GameObject.Find("deathParticle(Clone)"));
	}

	[Fact]
	public void PickingUpALifeEssenceAddsOneAndTheSkullShowsTheCount()
	{
		Host.Reset();
		WithPowers(1);
		// A trigger orb at x 8; holding right for 1.5 s walks the deer into it.
		GameObject orb = Scene.Make("essence", typeof(CharacterController), typeof(SphereCollider), typeof(essencePickup));
		orb.GetComponent<SphereCollider>().isTrigger = true;
		orb.tag = "pickup";
		orb.transform.position = new Vector3(8f, 2f, 0.5f);
		orb.GetComponent<essencePickup>().takeParticle = Scene.Prefab("sparkle");
		Host.Run(1f);
		Input.SetAxis("p1horizontal", 1f);
		Host.Run(1.5f);
		Assert.True(orb == null);
		// One essence plus the pickup makes 2, which the skull's amount label shows as "2".
		Assert.Equal(2, PlayerPrefs.GetInt("lifeEssence1"));
		GameObject skull = GameObject.Find("deerskull(Clone)");
		Assert.Equal("2", skull.transform.Find("amount").GetComponent<GUIText>().text);
		Assert.True(skull.transform.Find("amount").GetComponent<GUIText>().enabled);
		Scene.NoErrors();
		// With ten essences saved, an updateAmount message sets oneUpper to 1.
		PlayerPrefs.SetInt("lifeEssence1", 10);
		skull.SendMessage("updateAmount");
		Assert.Equal(1, PlayerPrefs.GetInt("oneUpper"));
	}

	[Fact]
	public void ASavePointShowsTheSavedLabelFadingInAndOut()
	{
		Host.Reset();
		// Game mode 1 with a saved X of 12: savePassiveGame copies that X into saveX1.
		PlayerPrefs.SetInt("gameMode1", 1);
		PlayerPrefs.SetFloat("playerX1", 12f);
		Deer.Awake();
		GUIText label = Scene.Child(Deer.Gui, "saved", typeof(GUIText), typeof(savedGUIFader)).GetComponent<GUIText>();
		label.GetComponent<savedGUIFader>().blackText = Scene.Child(Deer.Gui, "savedShadow", typeof(GUIText)).GetComponent<GUIText>();
		Host.Frame();
		Deer.Player.SendMessage("savePassiveGame");
		// By 0.6 s the saved label is fully opaque; 3 s later it has faded to zero.
		Host.Run(0.6f);
		Assert.Equal(12f, PlayerPrefs.GetFloat("saveX1"));
		Assert.True(label.color.a >= 1f);
		Host.Run(3f);
		Assert.True(label.color.a <= 0f);
		Scene.NoErrors();
	}

	[Fact]
	public void TheScreenFlashFadesInFastAndOutSlowly()
	{
		Host.Reset();
		Deer.Level();
		GameObject flash = GameObject.Find("GUI/essenceFader");
		// The fast fade-in reaches 0.5 alpha in 0.5 s, a rate of 1 per second; fadeOut then takes
		// off 0.25 in 0.75 s, a third per second.
		flash.SendMessage("fastFadeIn");
		Host.Run(0.5f);
		Assert.Equal(0.5f, flash.GetComponent<GUITexture>().color.a, 2);
		flash.SendMessage("fadeOut");
		Host.Run(0.75f);
		Assert.Equal(0.25f, flash.GetComponent<GUITexture>().color.a, 2);
	}

	[Fact]
	public void TheCardinalHurtsTheInvisiblePlayer()
	{
		Host.Reset();
		Deer.Awake();
		// The moonflower message and layer 13 are set on the deer, and a cardinal placed on top of
		// it still takes one health point within 0.1 s.
		Deer.Player.BroadcastMessage("usedMoonflower");
		Deer.Player.layer = 13;
		Host.Run(1f);
		GameObject bird = Scene.Make("cardinal", typeof(CharacterController), typeof(SphereCollider), typeof(cardinalBehavior));
		bird.GetComponent<SphereCollider>().isTrigger = true;
		bird.GetComponent<cardinalBehavior>().canAttack = true;
		bird.transform.position = new Vector3(0f, 2f, 0.5f);
		Host.Run(0.1f);
		Assert.Equal(9, Stats.health);
	}
}
