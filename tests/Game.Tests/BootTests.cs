/*
 * Runs the boot and frame-loop rules through real game scripts. Each test resets the host, builds
 * objects, advances one frame or some simulated seconds with Host.Frame and Host.Run, and then
 * checks object state or the recorded level loads. The Scene helpers make objects and collect
 * loads and errors.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// The start, and the frame loop's rules that every job rests on, each through a game script.
public class BootTests
{
	[Fact]
	public void GameLoaderKeepsTheScreenAwakeAndLoadsTheMainMenu()
	{
		Host.Reset();
		List<string> loaded = Scene.Loads();
		new GameObject("loader").AddComponent<gameLoader>();
		Host.Frame();
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal(new[] { "mainMenu" }, loaded);
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Scene.NoErrors();
	}

	[Fact]
	public void AWaitingStartResumesAfterItsDelayAndNotWhilePaused()
	{
		Host.Reset();
		GameObject target = new GameObject("target");
		target.SetActive(false);
		delaySetActive script = Scene.Make("activator", typeof(delaySetActive)).GetComponent<delaySetActive>();
		script.objectToActivate = target;
		script.delay = 1f;
		// Two seconds at timeScale 0 must not count toward the 1 s delay. After that, 0.9 s falls
		// short, and the next 0.2 s (1.1 s in total) crosses it.
		Time.timeScale = 0f;
		Host.Run(2f);
		Assert.False(target.activeSelf);
		Time.timeScale = 1f;
		Host.Run(0.9f);
		Assert.False(target.activeSelf);
		Host.Run(0.2f);
		Assert.True(target.activeSelf);
		Assert.False(script.enabled);
	}

	[Fact]
	public void AMessageReachesAnIEnumeratorReceiverAsACoroutine()
	{
		Host.Reset();
		GameObject cam = Scene.Make("Gameplay Camera", typeof(camerashake));
		Host.Frame();
		cam.SendMessage("startShaking", 0.5f, SendMessageOptions.DontRequireReceiver);
		Host.Run(0.3f);
		Assert.NotEqual(Vector3.zero, cam.transform.localPosition);
		Host.Run(0.3f);
		Vector3 settled = cam.transform.localPosition;
		Host.Run(0.5f);
		Assert.Equal(settled, cam.transform.localPosition);
		Scene.NoErrors();
	}

	[Fact]
	public void ADestroyedObjectReadsAsNullToTheScriptThatHeldIt()
	{
		Host.Reset();
		GameObject target = new GameObject("target");
		delaySetActive script = Scene.Make("activator", typeof(delaySetActive)).GetComponent<delaySetActive>();
		script.objectToActivate = target;
		// Destroy takes effect at the end of the frame, so the reference still compares non-null
		// until Host.Frame runs.
		Object.Destroy(target);
		Assert.True(script.objectToActivate != null);
		Host.Frame();
		Assert.True(script.objectToActivate == null);
		Assert.Null(GameObject.Find("target"));
	}

	[Fact]
	public void TheLastLevelAskedForInAFrameWins()
	{
		Host.Reset();
		List<string> loaded = Scene.Loads();
		GameObject fader = Scene.Make("Fader", typeof(GUITexture), typeof(sceneFader));
		Host.Frame();
		// Over 6 s the fade must end in exactly one load, of returnDeer.
		fader.SendMessage("deerReturnFade");
		Host.Run(6f);
		Assert.Equal(new[] { "returnDeer" }, loaded);
	}
}
