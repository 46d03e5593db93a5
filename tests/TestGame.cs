using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The booted game that the tests share: data/ from the repository, a fresh user folder.
/// </summary>
public static class TestGame
{
	static TestGame()
	{
		for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			if (Directory.Exists(Path.Combine(dir.FullName, "data")))
			{
				DataManager.DataPath = Path.Combine(dir.FullName, "data");
				break;
			}
		DataManager.UserPath = Path.Combine(Path.GetTempPath(), "sect-tests-" + Guid.NewGuid().ToString("N"));
	}

	/// <summary>Boots once, then starts a new game's state.</summary>
	public static GlobalManager NewGame()
	{
		var manager = GlobalManager.Instance;
		manager.NewGame();
		return manager;
	}

	/// <summary>Runs frames for that much game time.</summary>
	public static void Wait(float seconds)
	{
		EngineLoop.Run(seconds, 0.1f);
	}
}
