/*
 * Builds doors, a train, pushable dusty blocks and decorative animators in a simulated scene, then
 * steps frames with Host and checks positions, fades, sounds and material values. Doors and
 * PressUp are internal because WeatherTests reuses them for its indoor test. Each test begins with
 * Host.Reset, and door tests need the essenceFader and Gameplay Camera that Doors makes.
 */
using UnityEngine;
using Xunit;

/// The world's objects: doors, the train, dusty blocks, and the scrolling, animated, spinning,
/// bobbing and fading decoration.
public class WorldObjectTests
{
	static GameObject Trigger(string name, Vector3 position, params System.Type[] scripts)
	{
		// A trigger collider at the given spot, with the given scripts attached; used for doors,
		// train triggers and the antler light.
		GameObject go = Scene.Make(name, typeof(Collider));
		foreach (System.Type t in scripts) go.AddComponent(t);
		go.GetComponent<Collider>().isTrigger = true;
		go.transform.position = position;
		return go;
	}

	// An outside door at the origin whose twin, inside, stands at (50, 10); with the fader and the
	// camera that a door reaches.
	internal static doorTeleporter[] Doors()
	{
		// essenceFader starts fully clear, so any alpha the door test sees comes from the door's
		// fade.
		Scene.Child(Scene.Make("GUI"), "essenceFader", typeof(GUITexture), typeof(essenceFader)).GetComponent<GUITexture>().color = new Color(0f, 0f, 0f, 0f);
		Scene.GameplayCamera(typeof(Camera)).transform.position = new Vector3(0f, 0f, -10f);
		doorTeleporter outside = Door("outsideDoor", Vector3.zero);
		doorTeleporter inside = Door("insideDoor", new Vector3(50f, 10f, 0f));
		// Each door knows which side it is on and names the other as its destination.
		outside.outsideDoor = inside.insideDoor = true;
		outside.destination = inside.gameObject;
		inside.destination = outside.gameObject;
		return new[] { outside, inside };
	}

	static doorTeleporter Door(string name, Vector3 position)
	{
		doorTeleporter door = Trigger(name, position, typeof(Renderer), typeof(doorTeleporter)).GetComponent<doorTeleporter>();
		door.arrow = Scene.Child(door.gameObject, "arrow", typeof(Renderer));
		return door;
	}

	internal static void PressUp()
	{
		// Holds key1down for one 0.02 s frame, then releases it, so a press lasts exactly one
		// frame.
		Input.SetButton("key1down", true);
		Host.Frame(0.02f);
		Input.SetButton("key1down", false);
	}

	[Fact]
	public void ADoorTakesThePlayerToItsTwinBehindAFastFadeAndSavesOutside()
	{
		Host.Reset();
		// In gameMode0 1, standing at the outside door copies playerX0 (4) into saveX0.
		PlayerPrefs.SetInt("gameMode0", 1);
		PlayerPrefs.SetFloat("playerX0", 4f);
		doorTeleporter[] doors = Doors();
		Scene.Make("Generators");
		GameObject player = Scene.Player(new Vector3(0f, 0f, 0f), typeof(Collider));
		Host.Run(1f);
		// The arrow shows once the player is inside the door's trigger.
		Assert.True(doors[0].arrow.GetComponent<Renderer>().enabled);
		Assert.Equal(4f, PlayerPrefs.GetFloat("saveX0"));
		GUITexture fader = GameObject.Find("GUI/essenceFader").GetComponent<GUITexture>();
		PressUp();
		// At 0.4 s the player has not moved yet and the fader is darker than 0.35.
		Host.Run(0.4f);
		Assert.Equal(Vector3.zero, player.transform.position);
		Assert.True(fader.color.a > 0.35f);
		Host.Run(0.1f);
		// By 0.5 s the player stands at the inside door raised by 1, and the camera follows at z
		// -10.
		Assert.Equal(new Vector3(50f, 11f, 0f), player.transform.position);
		Assert.Equal(new Vector3(50f, 11f, -10f), GameObject.Find("001 - Camera/Gameplay Camera").transform.position);
		Host.Run(0.5f);
		Assert.Equal(0f, fader.color.a);
		Scene.NoErrors();
	}

	[Fact]
	public void AStickHeldUpTakesThePlayerThroughADoorOnce()
	{
		Host.Reset();
		doorTeleporter[] doors = Doors();
		// Heard on Generators collects the messages it gets; only wentOutdoors is expected.
		Heard generators = Scene.Make("Generators", typeof(Heard)).GetComponent<Heard>();
		GameObject player = Scene.Player(doors[1].transform.position, typeof(Collider));
		Host.Run(1f);
		// The axis is held up for 0.45 s, yet the player goes through only once, landing 1 above
		// the outside door.
		Input.SetAxis("p1vertical", 1f);
		Host.Run(0.45f);
		Input.SetAxis("p1vertical", 0f);
		Host.Run(0.5f);
		Assert.Equal(new[] { "wentOutdoors" }, generators.got.ToArray());
		Assert.Equal(new Vector3(0f, 1f, 0f), player.transform.position);
		Scene.NoErrors();
	}

	[Fact]
	public void ADoorUsedWhilePausedDoesNothing()
	{
		Host.Reset();
		Doors();
		Scene.Make("Generators");
		GameObject player = Scene.Player(Vector3.zero, typeof(Collider));
		Host.Run(1f);
		// With timeScale 0, a press leaves the player where they are.
		Time.timeScale = 0f;
		PressUp();
		Host.Run(1f);
		Assert.Equal(Vector3.zero, player.transform.position);
	}

	[Fact]
	public void TrainTriggersStartAndStopTheTrain()
	{
		Host.Reset();
		GameObject train = Scene.Make("train", typeof(Animation));
		// The loop starts stopped.
		train.GetComponent<Animation>()["train-loop"].speed = 0f;
		trainTrigger start = Trigger("trainStart", new Vector3(10f, 0f, 0f), typeof(trainTrigger)).GetComponent<trainTrigger>();
		trainTrigger stop = Trigger("trainStop", new Vector3(20f, 0f, 0f), typeof(trainTrigger)).GetComponent<trainTrigger>();
		// starts and stops split the two roles; both triggers drive the same train.
		start.starts = stop.stops = true;
		start.target = stop.target = train;
		GameObject player = Scene.Player(Vector3.zero, typeof(Collider));
		Host.Run(0.1f);
		player.transform.position = start.transform.position;
		Host.Run(0.1f);
		Assert.Equal(1f, train.GetComponent<Animation>()["train-loop"].speed);
		player.transform.position = stop.transform.position;
		Host.Run(0.1f);
		Assert.Equal(0f, train.GetComponent<Animation>()["train-loop"].speed);
		Scene.NoErrors();
	}

	// A dusty block on a floor at (2, 0), with its dust in "ajy" and a scrape sound.
	static blockDust Block()
	{
		// The floor's top is at y -0.5, and it spans x -20 to 20.
		Scene.Box("floor", new Vector3(0f, -1f, 0f), new Vector3(40f, 1f, 1f));
		blockDust block = Scene.Make("block", typeof(Collider), typeof(Rigidbody), typeof(AudioSource), typeof(blockDust)).GetComponent<blockDust>();
		block.transform.position = new Vector3(2f, 0f, 0f);
		block.ajy = Scene.Child(block.gameObject, "ajy", typeof(ParticleSystem));
		return block;
	}

	static bool Dusty(blockDust block)
	{
		// Counts as dusty only while both the ajy particles and the block's sound are playing.
		return block.ajy.GetComponent<ParticleSystem>().isPlaying && block.GetComponent<AudioSource>().isPlaying;
	}

	[Fact]
	public void PushingADustyBlockMovesItWithDustAndSoundUntilItSettles()
	{
		Host.Reset();
		blockDust block = Block();
		CharacterController player = Scene.Make("Player", typeof(CharacterController), typeof(objectPusher)).GetComponent<CharacterController>();
		player.transform.position = new Vector3(0f, 0.5f, 0f);
		Host.Run(0.5f);
		Assert.False(Dusty(block));
		// Thirty frames of 0.1 moves to the right push the block. It moves at 3 on x, then settles
		// within 4 s.
		for (int i = 0; i < 30; i++)
		{
			player.Move(new Vector3(0.1f, 0f, 0f));
			Host.Frame();
		}
		Assert.True(Dusty(block));
		Assert.Equal(3f, block.GetComponent<Rigidbody>().velocity.x, 3);
		Assert.True(block.transform.position.x > 2.5f);
		Host.Run(4f);
		Assert.False(Dusty(block));
		Scene.NoErrors();
	}

	[Fact]
	public void TheAntlerLightPushesADustyBlockAwayFromItself()
	{
		Host.Reset();
		blockDust block = Block();
		GameObject antlerLight = Trigger("antlerLight", new Vector3(1.5f, 0f, 0f));
		// Tagged antlerlight at x 1.5, to the left of the block at 2, so the block is pushed
		// right.
		antlerLight.tag = "antlerlight";
		Host.Run(0.2f);
		Assert.True(Dusty(block));
		Assert.True(block.transform.position.x > 2f);
		Scene.NoErrors();
	}

	[Fact]
	public void ATextureScrollsWhileItsRendererIsSeen()
	{
		Host.Reset();
		MaterialAnimation2 scroll = Scene.Make("water", typeof(Renderer), typeof(MaterialAnimation2)).GetComponent<MaterialAnimation2>();
		// With u set, the offset scrolls along x: 0.5 after one second, with y left at 0.
		scroll.u = true;
		Host.Run(1f);
		Vector2 offset = scroll.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
		Assert.Equal(0.5f, offset.x, 2);
		Assert.Equal(0f, offset.y);
		// Once invisible, the offset stays where it was.
		scroll.SendMessage("OnBecameInvisible");
		Host.Run(1f);
		Assert.Equal(offset, scroll.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void AnAnimatedObjectShowsItsFramesInTurnAndStops()
	{
		Host.Reset();
		animateObject anim = Scene.Make("flame", typeof(Renderer), typeof(animateObject)).GetComponent<animateObject>();
		// Four frames: frame 1 is showing at 0.2 s and frame 3 by 0.5 s, after which the script
		// has disabled itself.
		anim.textures = Scene.Textures(4);
		Host.Run(0.2f);
		Assert.Same(anim.textures[1], anim.GetComponent<Renderer>().material.mainTexture);
		Host.Run(0.3f);
		Assert.Same(anim.textures[3], anim.GetComponent<Renderer>().material.mainTexture);
		Assert.False(anim.enabled);
		Scene.NoErrors();
	}

	[Fact]
	public void SpinnersTurnAtTheirSpeeds()
	{
		Host.Reset();
		GameObject projectile = Scene.Make("projectile", typeof(spinProjectile));
		GameObject cube = Scene.Make("cube", typeof(cubeSpinner));
		Host.Frame();
		Vector3 cubeStart = cube.transform.eulerAngles;
		Host.Run(0.25f);
		// 90 degrees a second over 0.25 s plus the first 1/60 s frame gives 24 degrees on z.
		Assert.Equal(90f * (0.25f + 1f / 60f), projectile.transform.eulerAngles.z, 1);
		float turnedY = Mathf.Repeat(cube.transform.eulerAngles.y - cubeStart.y, 360f);
		float turnedZ = Mathf.Repeat(cube.transform.eulerAngles.z - cubeStart.z, 360f);
		// In 0.25 s the cube turns 20 to 30 degrees on y and 10 to 20 on z, and none on x.
		Assert.InRange(turnedY, 20f, 30f);
		Assert.InRange(turnedZ, 10f, 20f);
		Assert.Equal(0f, cube.transform.eulerAngles.x, 2);
		Scene.NoErrors();
	}

	[Fact]
	public void SinWavesBobInOppositePhase()
	{
		Host.Reset();
		GameObject bob = Scene.Make("bob", typeof(sinWave));
		GameObject inverted = Scene.Make("inverted", typeof(sinWave));
		inverted.GetComponent<sinWave>().invert = true;
		bob.transform.localPosition = inverted.transform.localPosition = new Vector3(0f, 3f, 0f);
		Host.Run(0.2f);
		// Both bob by sin(8t)/6 around y 3; the inverted one takes the opposite sign.
		float swing = Mathf.Sin(8f * Time.time) / 6f;
		Assert.Equal(3f + swing, bob.transform.localPosition.y, 4);
		Assert.Equal(3f - swing, inverted.transform.localPosition.y, 4);
	}

	[Fact]
	public void AFadingObjectFadesInHoldsAndFadesOutThenGoes()
	{
		Host.Reset();
		objectFader fader = Scene.Make("sign", typeof(Renderer), typeof(objectFader)).GetComponent<objectFader>();
		// No looping and a 1 s delay. It is clear at 1 s, at least half visible from 2.1 s through
		// 5.9 s, and destroyed by 7.3 s.
		fader.canLoop = false;
		fader.startDelay = 1f;
		Host.Run(1f);
		Assert.Equal(0f, fader.GetComponent<Renderer>().material.color.a);
		Host.Run(1.1f);
		Assert.True(fader.GetComponent<Renderer>().material.color.a >= 0.5f);
		Host.Run(3.8f);
		Assert.True(fader.GetComponent<Renderer>().material.color.a >= 0.5f);
		Host.Run(1.4f);
		Assert.True(fader == null);
	}

	[Fact]
	public void AFadingGUITextFadesToFullHoldsAndGoes()
	{
		Host.Reset();
		guiFader fader = Scene.Make("title", typeof(GUIText), typeof(guiFader)).GetComponent<guiFader>();
		// isText makes it fade the GUIText. It is full at 2.1 s, still full at 5.9 s, and
		// destroyed by 8.2 s.
		fader.isText = true;
		Host.Run(2.1f);
		Assert.True(fader.GetComponent<GUIText>().color.a >= 1f);
		Host.Run(3.8f);
		Assert.True(fader.GetComponent<GUIText>().color.a >= 1f);
		Host.Run(2.3f);
		Assert.True(fader == null);
	}
}
