/*
 * Offline only: at start, destroys its object when growthLimit exceeds the current save's
 * "deerType", so a limit of 3 removes it at level 2.
 */
using UnityEngine;

[System.Serializable]
public class enemyLimiter : MonoBehaviour
{
		public int growthLimit;
	private int saveNum;
	
	public virtual void  Start (){
		//only do this locally
		if(!Network.isServer && !Network.isClient){
			saveNum = PlayerPrefs.GetInt("saveNum");
			int currentLevel = PlayerPrefs.GetInt("deerType" + saveNum);
			
			//do limiting
			if(growthLimit > currentLevel){
				Destroy(gameObject);
			}
		}
	}
	
}
