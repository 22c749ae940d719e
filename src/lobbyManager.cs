using UnityEngine;
using System.Collections;

/// <summary>
/// The multiplayer lobby's manager: the connection buttons host a game, join one and start it.
/// The server loads the game level on every peer, then each peer's objects get
/// OnNetworkLoadedLevel, which spawns that peer's player.
/// </summary>
[System.Serializable]
public class lobbyManager : MonoBehaviour {

public string gameLevel = "mainLevel";
// The host to join is set by the scene; no address is written here.
public string hostAddress;
public int port = 25000;
public int connections = 1;

public void gotStart() {
Network.InitializeServer(connections, port, false);
}

public void gotCheck() {
Network.Connect(hostAddress, port);
}

// Each listed slot is named after the host it joins.
public void connectSlot(string slot) {
Network.Connect(slot, port);
}

public void gotLoadGame() {
if (Network.isServer) {
GetComponent<NetworkView>().RPC("loadGame", RPCMode.AllBuffered, gameLevel);
}
}

[RPC]
public IEnumerator loadGame(string level) {
// Kept through the load so it can tell the new level's objects, then it is done.
DontDestroyOnLoad(gameObject);
Application.LoadLevel(level);
yield return null;
foreach (GameObject go in FindObjectsOfType(typeof(GameObject))) {
go.SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
}
Destroy(gameObject);
}

// The host's deer walks in from the left, the joining player's from the right.
public void OnServerInitialized() {
walkIn("doLeft");
}

public void OnPlayerConnected() {
walkIn("doRight");
}

public void OnConnectedToServer() {
walkIn("doLeft");
walkIn("doRight");
}

private void walkIn(string side) {
foreach (lobbyDeer deer in FindObjectsOfType(typeof(lobbyDeer))) {
deer.SendMessage(side);
}
}
}
