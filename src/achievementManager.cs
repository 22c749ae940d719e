/*
 * Tracks achievements in PlayerPrefs. Each achievement is an int key that changes from 0 to 1 only
 * once. Counters feed threshold checks: days without killing, kept per save slot, and the
 * reincarnation count, kept for all slots. Other scripts reach it by message; choiceManager, for
 * example, sends completedAchievement. saveNum is read in Start, so the per-slot methods depend on
 * Start having run first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class achievementManager : MonoBehaviour
{
	int saveNum;
	int completed;
	
	public virtual void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		StartCoroutine(checkCompletedAllAchievements());
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void checkBossAchieve()
	{
		// With each flag at 0 or 1, the sum reaches 5 only when all five bosses are recorded.
		var a = PlayerPrefs.GetInt("turtleDefeated") + PlayerPrefs.GetInt("cobraDefeated") + PlayerPrefs.GetInt("wolverineDefeated") + PlayerPrefs.GetInt("toadDefeated") + PlayerPrefs.GetInt("eagleEye");
		if(a == 5)
		{
			var b = PlayerPrefs.GetInt("deerBoss");
			if(b == 0)
			{
				StartCoroutine(checkCompletedAllAchievements());
				PlayerPrefs.SetInt("deerBoss", 1);
			}
		}
	}
	
	public virtual void completedAchievement(string id)
	{
		var a = PlayerPrefs.GetInt(id);
		// A key that was never written reads as 0, so the first call grants the achievement and
		// the 1 written afterwards blocks repeats.
		if(a == 0)
		{
			StartCoroutine(checkCompletedAllAchievements());
			PlayerPrefs.SetInt(id, 1);
		}
	}
	
	public virtual void checkDaysAchieve()
	{
		// The key carries the slot number, e.g. slot 2 uses daysWithoutKilling2. Each call adds
		// one, so the 15th call in a row unlocks goodyTwoShoes unless resetDaysCounter sets it
		// back to 0 first.
		var a = PlayerPrefs.GetInt("daysWithoutKilling" + saveNum)+1;
		PlayerPrefs.SetInt("daysWithoutKilling" + saveNum, a);
		if(a >= 15)
		{
			var b = PlayerPrefs.GetInt("goodyTwoShoes");
			if(b == 0)
			{
				StartCoroutine(checkCompletedAllAchievements());
				PlayerPrefs.SetInt("goodyTwoShoes", 1);
			}
		}
	}
	
	public virtual void resetDaysCounter()
	{
		PlayerPrefs.SetInt("daysWithoutKilling" + saveNum, 0);
	}
	
	public virtual void updateDistanceLeaderboard(float distance)
	{
		// Keeps the best distance sent on saving; the platform's leaderboard isn't in the code.
		if(distance > PlayerPrefs.GetFloat("distanceLeaderboard"))
		{
			PlayerPrefs.SetFloat("distanceLeaderboard", distance);
		}
	}
	
	public virtual void checkReincarnationAchieve(int type)
	{	
			var a = PlayerPrefs.GetInt("lastReincarnationType");
			// Only a change of type counts. The stored type starts at 0, so types 1, 1, 2, 3 give
			// counts 1, 1, 2, 3, and the last call unlocks reincarnationist.
			if(a != type)
			{
				PlayerPrefs.SetInt("lastReincarnationType", type);
				var b = PlayerPrefs.GetInt("reincarnationCount")+1;
				PlayerPrefs.SetInt("reincarnationCount", b);
				if(b >= 3)
				{
					var c = PlayerPrefs.GetInt("reincarnationist");
					if(c == 0)
					{
						StartCoroutine(checkCompletedAllAchievements());
						PlayerPrefs.SetInt("reincarnationist", 1);
					}
				}
			}
	}
	
	public virtual IEnumerator checkCompletedAllAchievements()
	{
		yield return new WaitForSeconds(4.0f);
	}
}
