/*
 * Checks grounding, rigidbody contact, trigger pickups, a downward ray, mouse clicks on a GUI
 * button, screen placement of item GUIs and a local server's instantiation, each reached through a
 * game script. Scenes share the helpers below: a ground box on the z 0.5 plane, a gameplay camera
 * at z -20 and a player with controller, audio and NetworkView. Each test begins with Host.Reset.
 */
using UnityEngine;
using Xunit;

/// The engine's physics, mouse, camera and network parts, each reached through a game script.
public class EngineTests
{
	static GameObject Ground(float y, float width = 200f)
	{
		// With y -0.5 and a height of 1, the top surface is at y 0.
		return Scene.Box("Ground", new Vector3(0f, y, 0.5f), new Vector3(width, 1f, 4f));
	}

	static GameObject Camera()
	{
		GameObject cam = Scene.GameplayCamera(typeof(Camera));
		// From z -20 the camera is 20.5 units from the z 0.5 plane the objects move in.
		cam.transform.position = new Vector3(0f, 0f, -20f);
		return cam;
	}

	static GameObject Player(Vector3 at)
	{
		return Scene.Player(at, typeof(CharacterController), typeof(AudioSource), typeof(NetworkView));
	}

	[Fact]
	public void ADeerPlacedOverGroundSettlesOnIt()
	{
		Host.Reset();
		Ground(-0.5f);
		Camera();
		GameObject deer = Player(new Vector3(0f, 6f, 0.5f));
		deer.AddComponent<playerControls>();
		Host.Run(3f);
		CharacterController controller = deer.GetComponent<CharacterController>();
		Assert.True(controller.isGrounded);
		// The deer falls from y 6 and ends grounded with its centre at y 1, one unit above the
		// ground top at y 0.
		Assert.Equal(1f, deer.transform.position.y, 2);
	}

	[Fact]
	public void AFallingMeshBodyPassesThroughTheDeerAfterItsFirstContact()
	{
		Host.Reset();
		Ground(-0.5f);
		Camera();
		GameObject deer = Player(new Vector3(0f, 1f, 0.5f));
		deer.AddComponent<playerControls>();
		GameObject rock = Scene.Make("rock", typeof(MeshCollider), typeof(Rigidbody));
		rock.transform.position = new Vector3(0f, 4f, 0.5f);
		Host.Run(3f);
		// The rock ends on the ground at y 0.5, while the deer it fell onto stays at y 1.
		Assert.Equal(0.5f, rock.transform.position.y, 2);
		Assert.Equal(1f, deer.transform.position.y, 2);
	}

	[Fact]
	public void WalkingIntoALifeEssenceAddsOne()
	{
		Host.Reset();
		Random.InitState(3);
		Ground(-0.5f);
		Camera();
		Scene.Make("GUI");
		GameObject skull = Scene.Prefab("deathSkull", typeof(GUITexture));
		GameObject deer = Player(new Vector3(-20f, 1f, 0.5f));
		playerPowers powers = deer.AddComponent<playerPowers>();
		// A 16-slot array whose last slot, 15, holds the skull GUI prefab.
		powers.items = new GameObject[16];
		powers.items[15] = skull;
		GameObject essence = Scene.Make("lifeEssence", typeof(CharacterController), typeof(SphereCollider), typeof(essencePickup));
		essence.tag = "pickup";
		essence.GetComponent<SphereCollider>().isTrigger = true;
		essence.GetComponent<essencePickup>().takeParticle = Scene.Prefab("takeParticle");
		essence.transform.position = new Vector3(0f, 1f, 0.5f);
		// The deer starts 20 units away, so for 2 s the essence is not taken.
		Host.Run(2f);
		Assert.True(essence != null);
		deer.transform.position = essence.transform.position;
		Host.Run(0.1f);
		// With no saveNum set, the key ends in 0, and one pickup adds one.
		Assert.Equal(1, PlayerPrefs.GetInt("lifeEssence0"));
		Assert.True(essence == null);
		Assert.NotNull(GameObject.Find("deathSkull(Clone)"));
	}

	[Fact]
	public void TheRayDownFindsTheBlockUnderThePlayerAndSavesIt()
	{
		Host.Reset();
		GameObject generators = Scene.Make("Generators");
		// A Generators object with a MainTerrain child is in the scene when playerLocation runs.
		Scene.Child(generators, "MainTerrain");
		GameObject block = Scene.Make("block", typeof(blockId));
		block.GetComponent<blockId>().aee = 7;
		GameObject floor = Scene.Child(block, "floor", typeof(Collider));
		// The floor collider spans x -10 to 10 under the block, so the player at x 3 stands over
		// it.
		floor.GetComponent<Collider>().size = new Vector3(20f, 1f, 4f);
		block.transform.position = new Vector3(0f, -0.5f, 0.5f);
		GameObject deer = Player(new Vector3(3f, 1f, 0.5f));
		deer.AddComponent<playerLocation>();
		Host.Run(0.5f);
		// The block's aee of 7 is saved as the player's block, and the player's x of 3 is saved
		// with it.
		Assert.Equal(7, PlayerPrefs.GetInt("playerBlock0"));
		Assert.Equal(3f, PlayerPrefs.GetFloat("playerX0"));
	}

	[Fact]
	public void ATitleButtonClickedWithTheMouseActs()
	{
		Host.Reset();
		GameObject button = Scene.Make("multiplayer", typeof(GUITexture), typeof(menuButton));
		button.transform.position = new Vector3(0.5f, 0.5f, 1f);
		button.GetComponent<GUITexture>().pixelInset = new Rect(-64f, -16f, 128f, 32f);
		button.GetComponent<menuButton>().multiplayerButton = true;
		// The first click, at pixel (100, 100), is meant to miss the button and leave the level as
		// it was.
		Input.SetMouse(new Vector3(100f, 100f, 0f));
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
		Assert.Equal("", Application.loadedLevelName);
		Input.SetMouse(new Vector3(650f, 365f, 0f));
		Host.Frame();
		// Pressing and releasing take separate frames: the press greys the button to 0.25, and
		// only the release loads the level.
		Input.SetMouseButton(0, true);
		Host.Frame();
		Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 1f), button.GetComponent<GUITexture>().color);
		Input.SetMouseButton(0, false);
		Host.Frame();
		Assert.Equal("multiplayerMenu", Application.loadedLevelName);
	}

	static itemPickup Item(Vector3 at)
	{
		GameObject item = Scene.Make("itemHoney", typeof(CharacterController), typeof(SphereCollider), typeof(NetworkView), typeof(itemPickup));
		item.tag = "pickup";
		item.GetComponent<SphereCollider>().isTrigger = true;
		itemPickup pickup = item.GetComponent<itemPickup>();
		// The item is given id 4 and a GUI prefab to show when taken.
		pickup.itemId = 4;
		pickup.guiAnimation = Scene.Prefab("itemGui", typeof(GUITexture));
		pickup.takeParticle = Scene.Prefab("takeParticle");
		item.transform.position = at;
		return pickup;
	}

	[Fact]
	public void TheGameplayCameraPlacesAPickedUpItemOnTheScreen()
	{
		Host.Reset();
		Ground(-0.5f);
		GameObject cam = Camera();
		Scene.Make("GUI");
		itemPickup item = Item(new Vector3(0f, 1f, 0.5f));
		GameObject deer = Player(new Vector3(-20f, 1f, 0.5f));
		Host.Run(2f);
		Vector3 rest = item.transform.position;
		// At z -19.5 the camera is exactly 20 units from the z 0.5 plane and level with the item
		// in x, so the item sits at the horizontal centre of the view.
		cam.transform.position = new Vector3(rest.x, 0f, -19.5f);
		deer.transform.position = rest;
		Host.Run(0.05f);
		GameObject gui = GameObject.Find("itemGui(Clone)");
		Assert.NotNull(gui);
		Assert.Equal(0.5f, gui.transform.position.x, 3);
		// Half the view height at 20 units with a 30-degree half-angle is 20 · tan 30° ≈ 11.547.
		// For an item at y 1 the expected GUI y is 0.5 + 1 / 11.547 · 0.5 ≈ 0.543.
		float halfHeight = 20f * (float)System.Math.Tan(System.Math.PI / 6);
		Assert.Equal(0.5f + rest.y / halfHeight * 0.5f, gui.transform.position.y, 3);
	}

	[Fact]
	public void AServerRunsItsRpcsAndSpawnsNetworkedObjectsOfItsOwn()
	{
		Host.Reset();
		Ground(-0.5f);
		Camera();
		GameObject gui = Scene.Make("GUI", typeof(AudioSource));
		itemPickup item = Item(new Vector3(0f, 1f, 0.5f));
		GameObject deer = Player(new Vector3(-20f, 1f, 0.5f));
		// Starts a server for 4 connections on port 25000 before the pickup, so the pickup runs
		// while a server is up.
		Network.InitializeServer(4, 25000, false);
		Host.Run(2f);
		deer.transform.position = item.transform.position;
		Host.Run(0.05f);
		Assert.True(item == null);
		Assert.NotNull(GameObject.Find("itemGui(Clone)"));

		GameObject arrow = Scene.Make("arrow", typeof(Rigidbody), typeof(NetworkView));
		arrow.GetComponent<Rigidbody>().useGravity = false;
		GameObject trap = Scene.Make("arrowTrap", typeof(AudioSource), typeof(arrowShot));
		trap.GetComponent<arrowShot>().arrow = Host.Prefab(arrow);
		trap.SendMessage("shootArrow");
		// Arrow clones are found by name among the Untagged objects, and exactly two are expected
		// from one shootArrow.
		GameObject[] arrows = GameObject.FindGameObjectsWithTag("Untagged");
		arrows = System.Array.FindAll(arrows, o => o.name == "arrow(Clone)");
		Assert.Equal(2, arrows.Length);
		// The first arrow's view is owned locally, and the two view IDs differ.
		Assert.True(arrows[0].GetComponent<NetworkView>().isMine);
		Assert.NotEqual(arrows[0].GetComponent<NetworkView>().viewID.ToString(), arrows[1].GetComponent<NetworkView>().viewID.ToString());
		Host.Run(0.2f);
		// After 0.2 s the two arrows are 10 units apart in x.
		Assert.Equal(10f, System.Math.Abs(arrows[0].transform.position.x - arrows[1].transform.position.x), 0);
		Scene.NoErrors();
	}
}
