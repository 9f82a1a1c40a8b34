using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part for tests: a new world on an empty PlayerPrefs store, and scene objects.</summary>
public abstract class Kit : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected Kit() => Host.Reset(prefsFile);

	public void Dispose()
	{
		Assert.Empty(Host.errors);
		File.Delete(prefsFile);
	}

	/// <summary>Relaunches the game on the same store.</summary>
	protected void Relaunch() => Host.Reset(prefsFile);

	protected static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	protected static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
		Obj(name, parent, active).AddComponent<T>();
}
