// Stand-in for the engine's player executable: it lays out the boot scene (one object carrying
// gameLoader), runs the frame loop and prints each level that loads. Scenes aren't written, so a
// loaded level holds only what was kept across the load, and the player ends there.
using System;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Host.Reset();
		string loaded = null;
		Host.LevelLoader = level => { loaded = level; Console.WriteLine("loaded level: " + level); };
		new GameObject("gameLoader").AddComponent<gameLoader>();
		for (int frame = 0; frame < 600 && loaded == null; frame++) Host.Frame();
		foreach (string error in Host.Errors) Console.Error.WriteLine(error);
		return loaded == null ? 1 : 0;
	}
}
