/*
 * Holds a reference to a warning text; Main does nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class newGameInfo : MonoBehaviour {

	public GUIText warning;

	public newGameInfo() {
	}

	public virtual void Main() {
	}
}
