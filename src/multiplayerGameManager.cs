/*
 * Spawns the local player when a networked level finishes loading. On the server, it also spawns
 * shared scene objects and tracks the local player (targetPlayer) and a remote player
 * (clientPlayer). Both spawn paths act only while targetPlayer is null. They name the new object
 * "Player" and broadcast it to the "GUI" object through "getPlayer". Once Time.time passes 10, the
 * server rescans each frame while neither player is known. A scan that finds no "Player" or
 * "invisible" objects fires a fade RPC on all peers.
 */
using UnityEngine;
using System.Collections;

public class multiplayerGameManager : MonoBehaviour
{
    public GameObject playerToSpawn;
    public GameObject[] spawnOnStart;
    public string disconnectedLevel = "disconnected";
    GameObject targetPlayer;
    GameObject clientPlayer;
    int saveNum;
    public virtual IEnumerator Start()
    {
        // saveNum is the slot suffix used by mateRespawn when it resets the deer type.
        saveNum = PlayerPrefs.GetInt("saveNum");
        yield return new WaitForSeconds(8f);
    }
    public virtual void OnNetworkLoadedLevel()
    {
        // Every peer, the server included, spawns its own player at the fixed point (-20, 10, 0).
        Vector3 spawnPos = new Vector3(-20, 10, 0);
        spawnPlayer(spawnPos);
        if(Network.isServer)
        {
            for(int i = 0; i < spawnOnStart.Length; i++)
            {
                // Only the server instantiates these, so each exists once across the session, at
                // its prefab's own position, in group 1.
                Network.Instantiate(spawnOnStart[i], spawnOnStart[i].transform.position, Quaternion.Euler(0, 0, 0), 1);
            }
            acquirePlayers();
        }
    }
    public virtual void Update()
    {
        // Time.time counts from application start, so rescanning begins only after 10 seconds of
        // that clock.
        if(Time.time > 10)
        {
            if(Network.isServer)
            {
                if(targetPlayer == null && clientPlayer == null)
                {
                    acquirePlayers();
                }
            }
        }
    }
    // Losing the client (on the server) or the server (on a client) shows the disconnected screen.
    public virtual void OnPlayerDisconnected(NetworkPlayer player)
    {
        Application.LoadLevel(disconnectedLevel);
    }
    public virtual void OnDisconnectedFromServer()
    {
        Application.LoadLevel(disconnectedLevel);
    }
    public virtual void spawnPlayer(Vector3 pos)
    {
        // The null check keeps a second local player from being spawned while one exists.
        if(targetPlayer == null)
        {
        GameObject temp = Network.Instantiate(playerToSpawn, pos, Quaternion.Euler(0, 0, 0), 1) as GameObject;
        temp.name = "Player";
        targetPlayer = temp;
        GameObject temp1 = GameObject.Find("GUI");
            temp1.BroadcastMessage("getPlayer", temp, SendMessageOptions.DontRequireReceiver);
        }
    }
    [RPC] public virtual void mateRespawn(Vector3 pos)
    {
        if(targetPlayer == null)
        {
        GameObject temp = Network.Instantiate(playerToSpawn, pos, Quaternion.Euler(0, 0, 0), 1) as GameObject;
        //Changes the deer type back to normal upon death.
        PlayerPrefs.SetInt("deerType" + saveNum, 0);
        temp.name = "Player";
        targetPlayer = temp;
        GameObject temp1 = GameObject.Find("GUI");
            temp1.BroadcastMessage("getPlayer", temp, SendMessageOptions.DontRequireReceiver);
        }
    }
    public virtual void acquirePlayers()
    {
        GameObject[] playerList = GameObject.FindGameObjectsWithTag("Player");
		for (int i = 0, imax = playerList.Length; i < imax; i++)
        {
            // isMine separates local from remote objects. Later matches overwrite earlier ones,
            // and the "invisible" loop runs second, so an invisible-tagged object wins over a
            // Player-tagged one.
            if(playerList[i].GetComponent<NetworkView>().isMine)
            {
                targetPlayer = playerList[i];
            }
            if(!playerList[i].GetComponent<NetworkView>().isMine)
            {
                clientPlayer = playerList[i];
            }
        }
        GameObject[] playerList2 = GameObject.FindGameObjectsWithTag("invisible");
        for (int i = 0, imax = playerList2.Length; i < imax; i++)
        {
            if(playerList2[i].GetComponent<NetworkView>().isMine)
            {
                targetPlayer = playerList2[i];
            }
            if(!playerList2[i].GetComponent<NetworkView>().isMine)
            {
                clientPlayer = playerList2[i];
            }
        }
        // No players of either tag means everyone is gone. The "Fader" under "GUI" runs
        // networkFade on all peers.
        if(targetPlayer == null && clientPlayer == null)
        {
            GameObject tempFader = GameObject.Find("GUI/Fader");
            tempFader.GetComponent<NetworkView>().RPC("networkFade", RPCMode.All);
        }
    }
}
