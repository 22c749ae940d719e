/*
 * Tests multiplayer across the lobby, the networked game and its end screens on a scripted
 * network. Button makes clickable GUITextures, LobbyDeer makes the two lobby deer, Floor gives
 * them ground, Lobby adds the lobby manager with a fixed host address, and NetworkedPlayer makes a
 * player-tagged networked body. Host.LevelLoader lets a test build the scene that a level load
 * brings in. The tests check the network state, the loaded level name, positions, PlayerPrefs,
 * save files, GUI text and what a serialised stream holds.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// Multiplayer: the lobby, the networked game and the game-over screen.
public class MultiplayerTests
{
	static GameObject Button(string name, float x, System.Type script)
	{
		GameObject button = Scene.Make(name, typeof(GUITexture), script);
		button.transform.position = new Vector3(x, 0.5f, 1f);
		// The inset is 100 by 40 pixels centred on the button's position, so a click at (x, 0.5)
		// lands on it.
		button.GetComponent<GUITexture>().pixelInset = new Rect(-50f, -20f, 100f, 40f);
		return button;
	}

	static GameObject LobbyDeer(bool left, float x)
	{
		// Each deer needs a CharacterController and a Renderer besides lobbyDeer; leftDeer and
		// rightDeer are always opposite.
		GameObject deer = Scene.Make(left ? "leftDeer" : "rightDeer", typeof(CharacterController), typeof(Renderer), typeof(lobbyDeer));
		lobbyDeer script = deer.GetComponent<lobbyDeer>();
		script.leftDeer = left;
		script.rightDeer = !left;
		script.runTextures = Scene.Textures(2);
		script.idleTextures = Scene.Textures(1);
		deer.transform.position = new Vector3(x, 1f, 0f);
		return deer;
	}

	static void Floor()
	{
		Scene.Box("floor", new Vector3(0f, -0.5f, 0f), new Vector3(200f, 1f, 4f));
	}

	static GameObject Lobby()
	{
		Floor();
		GameObject manager = Scene.Make("lobby", typeof(NetworkView), typeof(lobbyManager));
		// A join button connects to this address on port 25000.
		manager.GetComponent<lobbyManager>().hostAddress = "127.0.0.1";
		return manager;
	}

	static GameObject NetworkedPlayer(string name, float x)
	{
		GameObject player = Scene.Make(name, typeof(CharacterController), typeof(AudioSource), typeof(NetworkView));
		player.tag = "Player";
		player.transform.position = new Vector3(x, 1f, 0f);
		return player;
	}

	[Fact]
	public void TheMultiplayerButtonResetsSlotZeroAndOpensTheLobby()
	{
		Host.Reset();
		string dir = Scene.SaveFolder();
		PlayerPrefs.SetInt("saveNum", 2);
		PlayerPrefs.SetInt("health0", 3);
		GameObject cam = Scene.Make("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		// The camera sits 10 units back, so a click at the screen centre reaches the multiplayer
		// collider at the origin.
		cam.transform.position = new Vector3(0f, 0f, -10f);
		Scene.Make("multiplayer", typeof(Collider), typeof(multiplayerButton));
		Scene.Click(0.5f, 0.5f);
		Assert.Equal("multiplayerMenu", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("saveNum"));
		// Entering the lobby resets slot 0: saveNum becomes 0, health0 10 and playerBlock0 -1, and
		// a three-line SaveData0.xml is written.
		Assert.Equal(10, PlayerPrefs.GetInt("health0"));
		Assert.Equal(-1, PlayerPrefs.GetInt("playerBlock0"));
		Assert.Equal(3, File.ReadAllLines(Path.Combine(dir, "SaveData0.xml")).Length);
	}

	[Fact]
	public void TheLobbyResetsSlotZeroWhenItLoads()
	{
		Host.Reset();
		string dir = Scene.SaveFolder();
		PlayerPrefs.SetInt("enemyCount0", 40);
		PlayerPrefs.SetInt("clientId0", 2);
		Scene.Make("reset", typeof(emptyMultiplayerData));
		// One frame is enough for the reset to clear the slot 0 keys and write the save file.
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("enemyCount0"));
		Assert.Equal(0, PlayerPrefs.GetInt("clientId0"));
		Assert.Contains("orchard-save-large01(Clone)", File.ReadAllText(Path.Combine(dir, "SaveData0.xml")));
	}

	[Fact]
	public void AHostedGameStartsAndEachPeerSpawnsItsPlayer()
	{
		Host.Reset();
		GameObject manager = Lobby();
		GameObject hostDeer = LobbyDeer(true, -30f);
		GameObject joinDeer = LobbyDeer(false, 30f);
		Button("host", 0.3f, typeof(connectionMouse)).GetComponent<connectionMouse>().isHost = true;
		Button("start", 0.7f, typeof(connectionMouse)).GetComponent<connectionMouse>().isStart = true;
		// Both buttons must point at the lobby manager before they are clicked.
		foreach (connectionMouse b in Object.FindObjectsOfType(typeof(connectionMouse))) b.manager = manager;

		GameObject playerPrefab = Scene.Prefab("Player-new", typeof(NetworkView));
		GameObject shared = Scene.Prefab("sharedBoss", typeof(NetworkView));
		// When the level loads, the GUI and the game manager are built here, holding the player
		// prefab and the one shared object to spawn.
		Host.LevelLoader = level =>
		{
			Scene.Make("GUI");
			multiplayerGameManager game = Scene.Make("multiplayerGameManager", typeof(multiplayerGameManager)).GetComponent<multiplayerGameManager>();
			game.playerToSpawn = playerPrefab;
			game.spawnOnStart = new[] { shared };
		};

		Scene.Click(0.3f, 0.5f);
		Assert.True(Network.isServer);
		Host.Run(4f);
		// Hosting starts the host deer running right past x -11.75 within 4 seconds, while the
		// joining deer stays at x 30.
		Assert.True(hostDeer.transform.position.x > -11.75f);
		Assert.Equal(30f, joinDeer.transform.position.x, 2);

		Scene.Click(0.7f, 0.5f);
		Host.Frame();
		Assert.Equal("mainLevel", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Player"));
		Assert.NotNull(GameObject.Find("sharedBoss(Clone)"));
		// Starting the game destroys the lobby manager, which == null detects for a destroyed
		// Unity object.
		Assert.True(manager == null);
		Scene.NoErrors();
	}

	[Fact]
	public void JoiningConnectsToTheHostTheSceneNames()
	{
		Host.Reset();
		GameObject manager = Lobby();
		GameObject hostDeer = LobbyDeer(true, -30f);
		GameObject joinDeer = LobbyDeer(false, 30f);
		Button("join", 0.5f, typeof(connectionMouse)).GetComponent<connectionMouse>().isClient = true;
		((connectionMouse)Object.FindObjectsOfType(typeof(connectionMouse))[0]).manager = manager;
		Scene.Click(0.5f, 0.5f);
		Assert.True(Network.isClient);
		Assert.Equal("127.0.0.1:25000", Network.connectedAddress);
		Host.Run(4f);
		Assert.True(hostDeer.transform.position.x > -11.75f);
		// Joining sets both deer running towards each other.
		Assert.True(joinDeer.transform.position.x < 7.75f);
	}

	[Fact]
	public void ClickingAListedGameJoinsTheHostItIsNamedAfter()
	{
		Host.Reset();
		GameObject manager = Lobby();
		Button("deerHost", 0.5f, typeof(connectMouse)).GetComponent<connectMouse>().manager = manager;
		Scene.Click(0.5f, 0.5f);
		Assert.True(Network.isClient);
		// The clicked entry's GameObject name is used as the address to join.
		Assert.Equal("deerHost:25000", Network.connectedAddress);
		Scene.NoErrors();
	}

	[Fact]
	public void PlayersLearnASkillTogetherAtAMultiplayerElder()
	{
		Host.Reset();
		Network.InitializeServer(1, 25000, false);
		Scene.GameplayCamera(typeof(Camera));
		Scene.Make("GUI");
		Floor();
		GameObject elder = Scene.Make("elder", typeof(SphereCollider), typeof(multiplayerElder));
		elder.GetComponent<SphereCollider>().isTrigger = true;
		elder.GetComponent<SphereCollider>().radius = 2f;
		GameObject shrine = Scene.Child(elder, "shrine", typeof(Renderer), typeof(ParticleSystem), typeof(AudioSource), typeof(NetworkView), typeof(learnSkill));
		learnSkill learn = shrine.GetComponent<learnSkill>();
		learn.firstElder = true;
		learn.textures = new Texture[6];
		learn.lightRay = Scene.Prefab("lightRay");
		learn.learnText = Scene.Prefab("learnText", typeof(GUIText)).GetComponent<GUIText>();
		learn.learnGUI = Scene.Prefab("learnGUI", typeof(GUITexture)).GetComponent<GUITexture>();
		elder.GetComponent<multiplayerElder>().learnObj = shrine;
		GameObject me = NetworkedPlayer("Player", -10f);
		me.AddComponent<playerControls>();
		GameObject partner = NetworkedPlayer("Partner", -12f);
		partner.AddComponent<playerControls>();
		Host.Frame();
		me.transform.position = new Vector3(0f, 1f, 0f);
		// The player stands at the elder's centre, inside its trigger of radius 2.
		Host.Run(1f);
		Assert.Equal(0, PlayerPrefs.GetInt("jumpPower0"));
		Host.Run(1.5f);
		// The skill is not learned after 1 second but has been by 2.5 seconds, and the shrine is
		// hidden afterwards.
		Assert.Equal(1, PlayerPrefs.GetInt("jumpPower0"));
		Assert.NotNull(GameObject.Find("learnText(Clone)"));
		Assert.False(shrine.GetComponent<Renderer>().enabled);
		Scene.NoErrors();
	}

	[Fact]
	public void ArrowsPointAtAFarPartnerAndTheNameShowsUpClose()
	{
		Host.Reset();
		Network.InitializeServer(1, 25000, false);
		GameObject hud = Scene.Make("multiplayerGUI");
		GameObject left = Scene.Child(hud, "left", typeof(GUITexture), typeof(multiplayerArrow));
		left.GetComponent<multiplayerArrow>().leftArrow = true;
		GameObject right = Scene.Child(hud, "right", typeof(GUITexture), typeof(multiplayerArrow));
		right.GetComponent<multiplayerArrow>().rightArrow = true;
		GameObject me = NetworkedPlayer("Player", 0f);
		me.AddComponent<locatePlayer>();
		GameObject body = Scene.Child(me, "body");
		GameObject name = Scene.Child(body, "name", typeof(Renderer), typeof(nameManager));
		left.GetComponent<GUITexture>().enabled = false;
		right.GetComponent<GUITexture>().enabled = false;
		GameObject partner = NetworkedPlayer("Partner", 30f);
		Host.Frame();
		// With the partner 30 units to the right, only the right arrow shows and the name stays
		// hidden.
		Assert.True(right.GetComponent<GUITexture>().enabled);
		Assert.False(left.GetComponent<GUITexture>().enabled);
		Assert.False(name.GetComponent<Renderer>().enabled);
		partner.transform.position = new Vector3(2f, 1f, 0f);
		Host.Frame();
		// Once the partner is 2 units away the arrow goes off and the name appears.
		Assert.False(right.GetComponent<GUITexture>().enabled);
		Assert.True(name.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void MovementSyncWritesAndReadsItsStream()
	{
		Host.Reset();
		Network.InitializeServer(1, 25000, false);
		Floor();
		GameObject deer = NetworkedPlayer("Player", 0f);
		deer.transform.position = new Vector3(0f, 3f, 0f);
		objectNetUpdate sync = deer.AddComponent<objectNetUpdate>();
		Host.Frame();
		// The floor's top is at y 0, so moving down 5 from y 3 stops the controller at y 1.
		deer.GetComponent<CharacterController>().Move(new Vector3(0f, -5f, 0f));
		BitStream written = new BitStream(true);
		sync.OnSerializeNetworkView(written, new NetworkMessageInfo());
		// The written stream holds the position first and the grounded flag third.
		Assert.Equal(new Vector3(0f, 1f, 0f), (Vector3)written.values[0]);
		Assert.Equal(true, written.values[2]);

		// Read order is position, then velocity, then grounded, and checkVelocity and checkGround
		// return the last two values that were read.
		BitStream read = new BitStream(new object[] { new Vector3(5f, 1f, 0f), new Vector3(8f, 0f, 0f), false });
		sync.OnSerializeNetworkView(read, new NetworkMessageInfo());
		Assert.Equal(new Vector3(8f, 0f, 0f), sync.checkVelocity());
		Assert.False(sync.checkGround());
	}

	[Fact]
	public void HostOnlyObjectsVanishOnAClient()
	{
		Host.Reset();
		Network.Connect("127.0.0.1", 25000);
		GameObject boss = Scene.Make("hostOnly", typeof(checkForNetwork));
		Host.Frame();
		// Running as a client, the checkForNetwork object removes itself within one frame.
		Assert.True(boss == null);
	}

	[Fact]
	public void TheNetworkTestToolsPlaceObjectsAndTintTheSphere()
	{
		Host.Reset();
		Network.InitializeServer(1, 25000, false);
		GameObject wall = Scene.Make("wall", typeof(Collider));
		wall.transform.position = new Vector3(0f, 0f, 11f);
		GameObject aimer = Scene.Make("aimer", typeof(NetworkView));
		GameObject spawner = Scene.Child(aimer, "spawner", typeof(objectspawner));
		spawner.GetComponent<objectspawner>().ghostObject = Scene.Prefab("ghost", typeof(Renderer));
		GameObject sphere = Scene.Make("sphere", typeof(Renderer), typeof(SphereCollider), typeof(NetworkView), typeof(spherescript));
		sphere.GetComponent<SphereCollider>().isTrigger = true;
		sphere.GetComponent<SphereCollider>().radius = 0.8f;
		sphere.transform.position = new Vector3(1.2f, 0f, 9.6f);
		spawner.GetComponent<objectspawner>().@object = Scene.Prefab("crate", typeof(Collider), typeof(NetworkView));
		// Key 1 is held for a frame before the mouse button goes down, and within 0.05 seconds a
		// crate has been placed.
		Input.SetKey("1", true);
		Host.Frame();
		Input.SetMouseButton(0, true);
		Host.Run(0.05f);
		GameObject crate = GameObject.Find("crate(Clone)");
		Assert.NotNull(crate);
		// The sphere turns red at alpha 0.25 while the new crate overlaps it, then grey once the
		// crate is moved to y 20.
		Assert.Equal(new Color(1f, 0f, 0f, 0.25f), sphere.GetComponent<Renderer>().material.color);
		crate.transform.position = new Vector3(0f, 20f, 0f);
		Host.Run(0.05f);
		Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 0.25f), sphere.GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void WithBothPlayersDeadEveryPeerLoadsTheGameOver()
	{
		Host.Reset();
		Network.InitializeServer(1, 25000, false);
		GameObject gui = Scene.Make("GUI");
		Scene.Child(gui, "Fader", typeof(GUITexture), typeof(NetworkView), typeof(sceneFader));
		// No player is spawned, so the game treats both players as dead.
		Scene.Make("multiplayerGameManager", typeof(multiplayerGameManager)).GetComponent<multiplayerGameManager>().spawnOnStart = new GameObject[0];
		Host.Run(10f);
		Assert.Equal("", Application.loadedLevelName);
		// The game-over scene loads after more than 10 and at most 16 seconds.
		Host.Run(6f);
		Assert.Equal("mp-gameover", Application.loadedLevelName);
	}

	[Fact]
	public void LosingTheClientOrTheServerLoadsTheDisconnectedScreen()
	{
		Host.Reset();
		GUIText text = null;
		// Every level load builds a disconnected screen, and its text ends with who was lost.
		Host.LevelLoader = level => text = Scene.Make(level, typeof(GUIText), typeof(disconnectedManager)).GetComponent<GUIText>();
		Network.InitializeServer(1, 25000, false);
		Scene.Make("multiplayerGameManager", typeof(multiplayerGameManager));
		// Losing the client while serving reports the client; disconnecting while connected as a
		// client reports the server.
		Network.LoseClient();
		Host.Run(0.05f);
		Assert.Equal("disconnected", Application.loadedLevelName);
		Assert.EndsWith("client.", text.text);
		Network.Connect("127.0.0.1", 25000);
		Scene.Make("multiplayerGameManager", typeof(multiplayerGameManager));
		Network.Disconnect();
		Host.Run(0.05f);
		Assert.EndsWith("server.", text.text);
		Scene.NoErrors();
	}

	[Fact]
	public void WhenThePartnerMatesMyDeadPlayerRespawns()
	{
		Host.Reset();
		Network.InitializeServer(1, 25000, false);
		PlayerPrefs.SetInt("deerType0", 2);
		Scene.Make("GUI");
		GameObject game = Scene.Make("multiplayerGameManager", typeof(NetworkView), typeof(multiplayerGameManager));
		multiplayerGameManager manager = game.GetComponent<multiplayerGameManager>();
		manager.playerToSpawn = Scene.Prefab("Player-new", typeof(NetworkView));
		manager.playerToSpawn.tag = "Player";
		manager.spawnOnStart = new GameObject[0];
		game.SendMessage("OnNetworkLoadedLevel");
		// The partner is marked as not owned by this peer, so only my player is destroyed below.
		NetworkedPlayer("Partner", 5f).GetComponent<NetworkView>().isMine = false;
		Network.Destroy(GameObject.Find("Player"));
		Host.Run(10.1f);
		GameObject h = Scene.Child(Scene.Make("doe"), "heart", typeof(Renderer), typeof(ParticleSystem), typeof(AudioSource), typeof(NetworkView), typeof(heart));
		h.GetComponent<heart>().textures = Scene.Textures(5);
		h.GetComponent<heart>().lightRay = Scene.Prefab("lightRay");
		// The heart RPC sent 10.1 seconds after the death brings my player back within 5.2 seconds
		// and resets deerType0 to 0.
		h.GetComponent<NetworkView>().RPC("increase", RPCMode.All);
		Host.Run(5.2f);
		Assert.NotNull(GameObject.Find("Player"));
		Assert.Equal(0, PlayerPrefs.GetInt("deerType0"));
		Scene.NoErrors();
	}

	[Fact]
	public void TheScoreScreenShowsTheMatchAndReturnsToTheMenu()
	{
		Host.Reset();
		Network.InitializeServer(1, 25000, false);
		PlayerPrefs.SetFloat("playerDistance", 25000f);
		PlayerPrefs.SetInt("darkPowerRank0", 3);
		PlayerPrefs.SetInt("lightPowerRank0", 2);
		PlayerPrefs.SetInt("jumpPower0", 1);
		PlayerPrefs.SetInt("dashPower0", 1);
		PlayerPrefs.SetInt("enemyCount0", 100);
		GameObject screen = Scene.Make("score", typeof(NetworkView), typeof(mpGameover));
		mpGameover over = screen.GetComponent<mpGameover>();
		over.traveled = Scene.Make("traveled", typeof(GUIText)).GetComponent<GUIText>();
		over.powers = Scene.Make("powers", typeof(GUIText)).GetComponent<GUIText>();
		over.skills = Scene.Make("skills", typeof(GUIText)).GetComponent<GUIText>();
		over.enemies = Scene.Make("enemies", typeof(GUIText)).GetComponent<GUIText>();
		over.score = Scene.Make("total", typeof(GUIText)).GetComponent<GUIText>();
		Host.Frame();
		Assert.Contains("25000", over.traveled.text);
		Assert.Contains("5", over.powers.text);
		Assert.Contains("2", over.skills.text);
		Assert.Contains("100", over.enemies.text);
		// The total line must start with this exact prefix, showing a score of 50 for the saved
		// values above.
		Assert.StartsWith("已得分50 ", over.score.text);
		Input.SetKey(KeyCode.Return, true);
		Host.Frame();
		Input.SetKey(KeyCode.Return, false);
		// The first Return press plus 3 seconds loads nothing; the second Return press loads
		// mainMenu.
		Host.Run(3f);
		Assert.Equal("", Application.loadedLevelName);
		Input.SetKey(KeyCode.Return, true);
		Host.Frame();
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheDisconnectedScreenNamesWhoWasLostAndReturnsToTheMenu()
	{
		Host.Reset();
		GameObject screen = Scene.Make("disconnected", typeof(GUIText), typeof(disconnectedManager));
		Host.Frame();
		// With nothing set, the screen names the server as lost.
		Assert.EndsWith("server.", screen.GetComponent<GUIText>().text);
		// A click after 1.1 seconds returns to mainMenu.
		Host.Run(1.1f);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}
}
