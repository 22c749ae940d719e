/*
 * Replaces marker children with randomly chosen prefabs when the object starts. Start walks a
 * snapshot of the hierarchy's Transforms. For each direct child named Food, Food2, Enemy, Enemy2
 * or LootContainer whose prefab array is not empty, it rolls a percentage against that category's
 * chance, spawns a random prefab at the marker, deactivates the marker and pauses briefly. Offline
 * spawns are local, the server uses Network.Instantiate, and a network client spawns nothing but
 * still deactivates markers. alreadyUsed sets a flag that is then passed on to every spawned
 * prefab.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class contentSpawner : MonoBehaviour {
  /// <summary>
  /// Chance fields are percentages compared against a roll from 0 to 100; 25 spawns about one time
  /// in four.
  /// </summary>
  public float foodChance = (float)25;
  
  public GameObject[] food;
  
  public float food2Chance = (float)25;
  
  public GameObject[] food2;
  
  public float enemyChance = (float)50;
  
  public GameObject[] enemies;
  
  public float enemy2Chance = (float)50;
  
  public GameObject[] enemies2;
  
  public float containerChance = (float)50;
  
  public GameObject[] lootContainers;
  
  public GameObject[] objectsToReplace;
  
  
  /// <summary>
  /// Pause in seconds after each handled marker, spreading spawns over several frames.
  /// </summary>
  private float yieldTime = (float)0.025;
  
  /// <summary>
  /// Set by alreadyUsed; when true, each spawned prefab is also sent alreadyUsed.
  /// </summary>
  private bool sendUsedMessages;
  
  public virtual IEnumerator Start()
  {
   // The array is taken once, so objects created later are not visited; spawned prefabs are
   // created without a parent and are never in it.
   Component[] children = gameObject.GetComponentsInChildren(typeof(Transform));
   {
    for(int i = 0; i < children.Length; i++)
    {
     {
      // Cleared after a food marker is handled so the later name tests skip that child.
      bool canCheck = true;
      // The null test matters because the loop yields between markers, and a child destroyed
      // meanwhile compares equal to null; the parent test limits spawning to direct children, so
      // deeper markers are ignored.
      if(((((canCheck && !(children[i] == null)) && "Food" == children[i].name) && children[i].transform.parent == gameObject.transform) && !(food.Length == 0)))
      {
       float randFoodRange = Random.Range(((float)0), (float)100);
       // Spawns only when the roll is below the chance: with foodChance 25, a roll of 24.9 spawns
       // and 25 does not.
       if(!(randFoodRange >= foodChance))
       {
        // The integer overload excludes the upper bound, so the index stays within food.
        int randFood = Random.Range(0, food.Length);
        GameObject foodPrefab = default(GameObject);
        if(!Network.isServer && !Network.isClient)
        {
         foodPrefab = (GameObject)Instantiate(food[randFood], children[i].transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)));
        }
        else
        {
         // A network client leaves foodPrefab null, so no prefab appears and no message is sent.
         if(Network.isServer)
         {
          foodPrefab = (GameObject)Network.Instantiate(food[randFood], children[i].transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)), 0);
         }
        }
        if(!(foodPrefab == null))
        {
         if(sendUsedMessages)
         {
          // Sent right after instantiation, before the new object's Start runs, so a spawned
          // contentSpawner has the flag set before its own loop begins.
          foodPrefab.BroadcastMessage("alreadyUsed", SendMessageOptions.DontRequireReceiver);
         }
        }
       }
       // Deactivated whether or not the roll spawned anything.
       children[i].gameObject.SetActive(false);
       canCheck = false;
       yield return new WaitForSeconds(yieldTime);
      }
      if(((((canCheck && !(children[i] == null)) && "Food2" == children[i].name) && children[i].transform.parent == gameObject.transform) && !(food2.Length == 0)))
      {
       float randFoodRange2 = Random.Range(((float)0), (float)100);
       if(!(randFoodRange2 >= food2Chance))
       {
        int randFood2 = Random.Range(0, food2.Length);
        GameObject foodPrefab2 = default(GameObject);
        if(!Network.isServer && !Network.isClient)
        {
         foodPrefab2 = (GameObject)Instantiate(food2[randFood2], children[i].transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)));
        }
        else
        {
         if(Network.isServer)
         {
          foodPrefab2 = (GameObject)Network.Instantiate(food2[randFood2], children[i].transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)), 0);
         }
        }
        if(!(foodPrefab2 == null))
        {
         if(sendUsedMessages)
         {
          foodPrefab2.BroadcastMessage("alreadyUsed", SendMessageOptions.DontRequireReceiver);
         }
        }
       }
       children[i].gameObject.SetActive(false);
       canCheck = false;
       yield return new WaitForSeconds(yieldTime);
      }
      if(((((canCheck && !(children[i] == null)) && "Enemy" == children[i].name) && children[i].transform.parent == gameObject.transform) && !(enemies.Length == 0)))
      {
       float randEnemyRange = Random.Range(((float)0), (float)100);
       if(!(randEnemyRange >= enemyChance))
       {
        int randEnemy = Random.Range(0, enemies.Length);
        GameObject enemyPrefab = default(GameObject);
        if(!Network.isServer && !Network.isClient)
        {
         enemyPrefab = (GameObject)Instantiate(enemies[randEnemy], children[i].transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)));
        }
        else
        {
         if(Network.isServer)
         {
          enemyPrefab = (GameObject)Network.Instantiate(enemies[randEnemy], children[i].transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)), 0);
         }
        }
        if(!(enemyPrefab == null))
        {
         if(sendUsedMessages)
         {
          enemyPrefab.BroadcastMessage("alreadyUsed", SendMessageOptions.DontRequireReceiver);
         }
        }
       }
       children[i].gameObject.SetActive(false);
       yield return new WaitForSeconds(yieldTime);
      }
      if(((((canCheck && !(children[i] == null)) && "Enemy2" == children[i].name) && children[i].transform.parent == gameObject.transform) && !(enemies2.Length == 0)))
      {
       float randEnemyRange2 = Random.Range(((float)0), (float)100);
       if(!(randEnemyRange2 >= enemy2Chance))
       {
        int randEnemy2 = Random.Range(0, enemies2.Length);
        GameObject enemyPrefab2 = default(GameObject);
        if(!Network.isServer && !Network.isClient)
        {
         enemyPrefab2 = (GameObject)Instantiate(enemies2[randEnemy2], children[i].transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)));
        }
        else
        {
         if(Network.isServer)
         {
          enemyPrefab2 = (GameObject)Network.Instantiate(enemies2[randEnemy2], children[i].transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)), 0);
         }
        }
        if(!(enemyPrefab2 == null))
        {
         if(sendUsedMessages)
         {
          enemyPrefab2.BroadcastMessage("alreadyUsed", SendMessageOptions.DontRequireReceiver);
         }
        }
       }
       children[i].gameObject.SetActive(false);
       yield return new WaitForSeconds(yieldTime);
      }
      if(((((canCheck && !(children[i] == null)) && "LootContainer" == children[i].name) && children[i].transform.parent == gameObject.transform) && !(lootContainers.Length == 0)))
      {
       float randContainerRange = Random.Range(((float)0), (float)100);
       // Same roll as the other categories; the default containerChance of 50 spawns a container
       // at about half the markers.
       if(!(randContainerRange >= containerChance))
       {
        int randContainer = Random.Range(0, lootContainers.Length);
        GameObject containerPrefab = default(GameObject);
        if(!Network.isServer && !Network.isClient)
        {
         containerPrefab = (GameObject)Instantiate(lootContainers[randContainer], children[i].transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)));
        }
        else
        {
         if(Network.isServer)
         {
          containerPrefab = (GameObject)Network.Instantiate(lootContainers[randContainer], children[i].transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)), 0);
         }
        }
        if(!(containerPrefab == null))
        {
         if(sendUsedMessages)
         {
          containerPrefab.BroadcastMessage("alreadyUsed", SendMessageOptions.DontRequireReceiver);
         }
        }
       }
       children[i].gameObject.SetActive(false);
       yield return new WaitForSeconds(yieldTime);
      }
     }
    }
   }
  }
  
  /// <summary>
  /// The spawners in this code send this right after instantiating a prefab; it only sets the flag,
  /// which affects spawns made after it arrives.
  /// </summary>
  public virtual void alreadyUsed()
  {
  sendUsedMessages = true;
  }
  
  public virtual void Main()
  {
  }
  
}
