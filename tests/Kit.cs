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
}
