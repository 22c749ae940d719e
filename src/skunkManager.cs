/*
 * Counts removeObject calls down from the number of listed objects. On the last call it saves a
 * flag under finishString plus the save slot, then destroys itself.
 */
using System;
using UnityEngine;

[System.Serializable]
public class skunkManager : MonoBehaviour
{
	public string finishString;

	public GameObject[] objects;

	private int amount;

	private int saveNum;

	public virtual void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		amount = objects.Length;
	}

	public virtual void removeObject()
	{
		amount--;
		if (amount <= 0)
		{
			PlayerPrefs.SetInt(finishString + saveNum, 1);
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
