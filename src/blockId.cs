/*
 * Tracks which numbered terrain block this object carries and, when it differs from the player's
 * stored block, asks the generator at "Generators/MainTerrain" to build ahead or behind and tells
 * sibling blocks to remove themselves if too far off. Offline, checkId updates the per-save
 * "playerBlock" key and then triggers checkForDestroy on siblings. Online, checkClientId sends an
 * RPC so the server runs checkNetworkId, which tracks host and client blocks under separate keys
 * and triggers networkDestroy. The remaining methods answer id queries from other objects through
 * SendMessage.
 */
using UnityEngine;

[System.Serializable]
public class blockId : MonoBehaviour {
  /// <summary>
  /// Block id assigned through receiveId; every comparison and broadcast below is relative to it.
  /// </summary>
  public int aee;
  GameObject generator;
  
  private int playerBlockId;
  private int clientId;
  
  /// <summary>
  /// Save slot index read once in Awake and appended to each PlayerPrefs key, so each slot keeps
  /// its own block ids.
  /// </summary>
  private int saveNum;
  
  public virtual void Awake()
  {
  ///Awake is called when the script instance is being loaded. 
  saveNum = PlayerPrefs.GetInt("saveNum");
  generator = GameObject.Find("Generators/MainTerrain");
  }
  
  public virtual void receiveId( int id  )
  {
  aee = id;
  }
  
  public virtual void checkId()
  {
  playerBlockId = PlayerPrefs.GetInt((("playerBlock") + saveNum));
  // Acts only when the stored block differs from this one: stored 5 and aee 6 sends checkBlock
  // with 9, and a sibling with aee 2 then sees 6 - 2 = 4 and destroys itself.
  if(!(playerBlockId == aee))
  {
   if((playerBlockId<aee))
   {
    generator.BroadcastMessage("checkBlock", aee+3, SendMessageOptions.DontRequireReceiver);
   }
   if((playerBlockId > aee))
   {
    generator.BroadcastMessage("checkPreviousBlock", aee-3, SendMessageOptions.DontRequireReceiver);
   }
   playerBlockId = aee;
   // Written before the broadcast because checkForDestroy reads this key back.
   PlayerPrefs.SetInt((("playerBlock") + saveNum), aee);
   if(!(transform.parent == null))
   {
    transform.parent.BroadcastMessage("checkForDestroy", SendMessageOptions.DontRequireReceiver);
   }
  }
  }
  
  public virtual void checkClientId()
  {
   GetComponent<NetworkView>().RPC("checkNetworkId", RPCMode.Server, true);
   
  }
  [RPC]
  public virtual void checkNetworkId( bool isClient  )
  {
   // Only the server acts; isClient picks whether the host's key or the client's key is compared
   // and updated.
   if(Network.isServer)
   {
    playerBlockId = PlayerPrefs.GetInt((("playerBlock") + saveNum));
    clientId = PlayerPrefs.GetInt((("clientId") + saveNum));
    if(!isClient)
    {
     if(!(playerBlockId == aee))
     {
      if((playerBlockId<aee))
      {
       generator.BroadcastMessage("checkBlock", aee+3, SendMessageOptions.DontRequireReceiver);
      }
      if((playerBlockId > aee))
      {
       generator.BroadcastMessage("checkPreviousBlock", aee-3, SendMessageOptions.DontRequireReceiver);
      }
      playerBlockId = aee;
      // Stored before networkDestroy is broadcast because networkDestroy reads both keys back.
      PlayerPrefs.SetInt((("playerBlock") + saveNum), aee);
      transform.parent.BroadcastMessage("networkDestroy", SendMessageOptions.DontRequireReceiver);
     }
    }
    else
    {
     if(!(clientId == aee))
     {
      if((clientId<aee))
      {
       // This branch offsets from aee, as the host branch does. With clientId 4 and aee 5,
       // checkBlock receives 8.
       generator.BroadcastMessage("checkBlock", aee+3, SendMessageOptions.DontRequireReceiver);
      }
      if((clientId > aee))
      {
       generator.BroadcastMessage("checkPreviousBlock", aee-3, SendMessageOptions.DontRequireReceiver);
      }
      clientId = aee;
      PlayerPrefs.SetInt((("clientId") + saveNum), aee);
      transform.parent.BroadcastMessage("networkDestroy", SendMessageOptions.DontRequireReceiver);
     }
    }
   }
   
  }
  
  public virtual void checkForDestroy()
  {
  // Keeps blocks within 3 of the player's stored block: with 10 stored, aee 7 gives 3 and stays,
  // while aee 6 gives 4 and is removed.
  int checkId = PlayerPrefs.GetInt((("playerBlock") + saveNum));
  if(((checkId-aee)>3 || (checkId-aee)<(0-3)))
  {
   generator.BroadcastMessage("removeBlockId", aee, SendMessageOptions.DontRequireReceiver);
   Destroy(gameObject);
   return;
  }
  }
  
  public virtual void networkDestroy()
  {
  int checkId = PlayerPrefs.GetInt((("playerBlock") + saveNum));
  clientId = PlayerPrefs.GetInt((("clientId") + saveNum));
  // Taken together, the four checks remove the block only when it is more than 3 away from both
  // the host block and the client block, in either direction.
  if(((checkId-aee)>3 && (clientId-aee)>3))
  {
   generator.BroadcastMessage("removeBlockId", aee, SendMessageOptions.DontRequireReceiver);
   Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
   Network.Destroy(gameObject);
   return;
  }
  if(((checkId-aee)>3 && (clientId-aee)<(0-3)))
  {
   generator.BroadcastMessage("removeBlockId", aee, SendMessageOptions.DontRequireReceiver);
   Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
   Network.Destroy(gameObject);
   return;
  }
  if(((clientId-aee)>3 && (checkId-aee)<(0-3)))
  {
   generator.BroadcastMessage("removeBlockId", aee, SendMessageOptions.DontRequireReceiver);
   Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
   Network.Destroy(gameObject);
   return;
  }
  if(((checkId-aee)<(0-3) && (clientId-aee)<(0-3)))
  {
   generator.BroadcastMessage("removeBlockId", aee, SendMessageOptions.DontRequireReceiver);
   Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
   Network.Destroy(gameObject);
   return;
  }
  }
  
  public virtual void returnId( GameObject other  )
  {
  other.SendMessage("receiveId", aee, SendMessageOptions.DontRequireReceiver);
  }
  
  public virtual void returnBabyId( GameObject other  )
  {
  other.SendMessage("setDeathId", aee, SendMessageOptions.DontRequireReceiver);
  }
  
  public virtual void returnMatchId( int tempId  )
  {
  // Only the block whose id matches reports its position to everything under "Generators".
  if(tempId == aee)
  {
   GameObject parent = GameObject.Find("Generators");
   parent.BroadcastMessage("matchedId", transform.position, SendMessageOptions.DontRequireReceiver);
  }
  }
  
  public virtual void Main()
  {
  }
  
}
