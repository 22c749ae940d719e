/*
 * On Start, resets the current save slot's reincarnationType to 0 and immediately loads
 * "mainLevel".
 */
using System;
using UnityEngine;

[Serializable]
public class returnDeerLoader : MonoBehaviour
{
	int saveNum;

	public virtual void Start ()
	{
		saveNum = PlayerPrefs.GetInt ("saveNum");
		PlayerPrefs.SetInt ("reincarnationType" + saveNum, 0);
		Application.LoadLevel ("mainLevel");
	}
}
