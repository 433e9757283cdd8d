using System;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's events are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs, builds the start's scene and leaves none behind.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected Host host;

	protected SceneTest()
	{
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Builds the scene and waits out the boot; with tutorialDone the first Play opens the modes.
	/// </summary>
	protected Host Boot(bool tutorialDone = true)
	{
		if (tutorialDone)
		{
			PlayerPrefs.SetInt("tutorialCompleted", 1);
		}
		host = Host.Build();
		host.Wait(3.1f);
		return host;
	}

	public void Dispose()
	{
		EngineLoop.Clear();
	}
}
