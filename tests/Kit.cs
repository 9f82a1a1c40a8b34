using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part for tests: a new world on an empty PlayerPrefs store, and scene objects.</summary>
public abstract class Kit : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected Kit() => Relaunch();

	public void Dispose()
	{
		File.Delete(prefsFile);
		Assert.Empty(Host.errors);
	}

	/// <summary>Relaunches the game on the same store.</summary>
	protected void Relaunch()
	{
		Host.Reset(prefsFile);
		Scenes.RegisterAll();
	}

	/// <summary>Loads a scene as the engine would and runs its first frame.</summary>
	protected static void Open(string scene)
	{
		Host.Load(scene);
		Host.Frame();
	}

	/// <summary>The player holds a key for one frame.</summary>
	protected static void Press(KeyCode key)
	{
		Input.held.Add(key);
		Host.Frame();
		Input.held.Remove(key);
	}

	protected static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();
	protected static bool Active(string path) => GameObject.Find(path) != null;

	protected static string Shown(string path) => GameObject.Find(path).GetComponent<Text>().text;
}
