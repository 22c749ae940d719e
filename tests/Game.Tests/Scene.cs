using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Lays out the few objects a job's scripts look up, as a scene would hold them.
public static class Scene
{
	public static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Make(name, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	/// Fails the test with what the engine would have logged.
	public static void NoErrors()
	{
		Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
	}
}
