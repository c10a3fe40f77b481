using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game as the host does, on saves of its own, and ends it after the test.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string saves = Path.Combine(Path.GetTempPath(), "cardgame-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Host.Boot(PrefsFile);
	}

	protected string PrefsFile { get { return Path.Combine(saves, "playerprefs.json"); } }

	/// <summary>A restart of the program on the same saves.</summary>
	protected void Restart()
	{
		Host.Boot(PrefsFile);
	}

	protected static T Find<T>(string path) where T : Component
	{
		return GameObject.Find(path).GetComponent<T>();
	}

	public void Dispose()
	{
		Engine.Reset();
		Stores.Store.SucceedNextPurchase = false;
		if (Directory.Exists(saves)) Directory.Delete(saves, true);
	}
}
