/*
 * Shows a disconnect notice that names the lost side, client or server, and then loads the
 * mainMenu scene on a confirm key, button or click.
 */
using System;
using UnityEngine;

[System.Serializable]
public class disconnectedManager : MonoBehaviour
{
	private float counter;

	public virtual void Start()
	{
		if (Network.isServer)
		{
			GetComponent<GUIText>().text = "Disconnected.\nLost connection to client.";
		}
		else
		{
			GetComponent<GUIText>().text = "Disconnected.\nLost connection to server.";
		}
	}

	public virtual void Update()
	{
		counter += Time.deltaTime;
		// Input is ignored for the first second after the scene loads, so the notice stays up for
		// at least that long.
		if (counter > 1f)
		{
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("p1jump") || Input.GetButtonDown("p1skill") || Input.GetButtonDown("p1power") || Input.GetMouseButtonDown(0))
			{
				Application.LoadLevel("mainMenu");
			}
		}
	}
}
