/*
 * Runs a sub quest in two steps. Each subtractFood call counts down foodTotal, and reaching zero
 * swaps the placeholder for the breakable object. Once breakable is gone, quest progress is saved
 * and the sub is told to start animating.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class subQuestManager : MonoBehaviour
{
	public int questId;

	public int questStage = 2;

	public string requiredItem;

	public int foodTotal;

	public GameObject breakable;

	public GameObject placeholder;

	public GameObject sub;

	public GameObject bubbles;

	private bool finishedQuest;

	private int saveNum;

	public virtual void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
	}

	public virtual void Update()
	{
		// Unity's null check is true once the object has been destroyed. finishedQuest keeps the
		// coroutine from starting again every frame.
		if (!finishedQuest && breakable == null)
		{
			finishedQuest = true;
			StartCoroutine(doFinalTasks());
		}
	}

	public virtual void subtractFood()
	{
		foodTotal--;
		if (foodTotal <= 0)
		{
			print("next part of sub quest should start");
			breakable.SetActive(true);
			placeholder.SetActive(false);
		}
	}

	public virtual IEnumerator doFinalTasks()
	{
		// Keys get the save slot number appended, for example questNum3 for slot 3.
		PlayerPrefs.SetInt("questNum" + saveNum, questId);
		PlayerPrefs.SetInt("questStage" + saveNum, questStage);
		PlayerPrefs.SetInt(requiredItem + saveNum, 1);
		bubbles.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		sub.BroadcastMessage("startAnimation", SendMessageOptions.DontRequireReceiver);
	}
}
