using UnityEngine;
using Xunit;

/// The world's objects: doors, the train, dusty blocks, and the scrolling, animated, spinning,
/// bobbing and fading decoration.
public class WorldObjectTests
{
	internal static GameObject Player(Vector3 position, params System.Type[] more)
	{
		GameObject p = Scene.Make("Player", typeof(Collider));
		foreach (System.Type t in more) p.AddComponent(t);
		p.tag = "Player";
		p.transform.position = position;
		return p;
	}

	static GameObject Trigger(string name, Vector3 position, params System.Type[] scripts)
	{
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
		Scene.Child(Scene.Make("GUI"), "essenceFader", typeof(GUITexture), typeof(essenceFader)).GetComponent<GUITexture>().color = new Color(0f, 0f, 0f, 0f);
		Scene.Child(Scene.Make("001 - Camera"), "Gameplay Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -10f);
		doorTeleporter outside = Door("outsideDoor", Vector3.zero);
		doorTeleporter inside = Door("insideDoor", new Vector3(50f, 10f, 0f));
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
		Input.SetButton("key1down", true);
		Host.Frame(0.02f);
		Input.SetButton("key1down", false);
	}

	[Fact]
	public void ADoorTakesThePlayerToItsTwinBehindAFastFadeAndSavesOutside()
	{
		Host.Reset();
		PlayerPrefs.SetInt("gameMode0", 1);
		PlayerPrefs.SetFloat("playerX0", 4f);
		doorTeleporter[] doors = Doors();
		Scene.Make("Generators");
		GameObject player = Player(new Vector3(0f, 0f, 0f));
		Host.Run(1f);
		Assert.True(doors[0].arrow.GetComponent<Renderer>().enabled);
		Assert.Equal(4f, PlayerPrefs.GetFloat("saveX0"));
		GUITexture fader = GameObject.Find("GUI/essenceFader").GetComponent<GUITexture>();
		PressUp();
		Host.Run(0.3f);
		Assert.Equal(Vector3.zero, player.transform.position);
		Assert.True(fader.color.a > 0.35f);
		Host.Run(0.1f);
		Assert.Equal(new Vector3(50f, 11f, 0f), player.transform.position);
		Assert.Equal(new Vector3(50f, 11f, -10f), GameObject.Find("001 - Camera/Gameplay Camera").transform.position);
		Host.Run(0.5f);
		Assert.Equal(0f, fader.color.a);
		Scene.NoErrors();
	}

	[Fact]
	public void ADoorUsedWhilePausedDoesNothing()
	{
		Host.Reset();
		Doors();
		Scene.Make("Generators");
		GameObject player = Player(Vector3.zero);
		Host.Run(1f);
		Time.timeScale = 0f;
		PressUp();
		Host.Run(1f);
		Assert.Equal(Vector3.zero, player.transform.position);
	}
}
