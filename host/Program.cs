// The start: plays Unity's part. It sets the folders, creates the GlobalManager object as the boot
// scene would, steps the frame loop and reads commands from standard input (see README.md).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	const float Frame = 0.1f;

	public static void Main()
	{
		DataManager.DataPath = FindDataDir();
		new GameObject("GlobalManager").AddComponent<GlobalManager>();
		EngineLoop.Step(Frame);
		Console.WriteLine("ready");
		string line;
		while (Application.isPlaying && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try
			{
				if (!Run(words[0], words.Length > 1 ? words[1] : ""))
					break;
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e.InnerException ?? e));
			}
		}
	}

	static bool Run(string command, string rest)
	{
		switch (command)
		{
			case "quit":
				return false;
			case "wait":
				EngineLoop.Run(float.Parse(rest), Frame);
				Console.WriteLine("ok");
				break;
			case "key":
				Input.Press(Enum.Parse<KeyCode>(rest));
				EngineLoop.Step(Frame);
				Console.WriteLine("ok");
				break;
			case "hold":
				Input.Hold(Enum.Parse<KeyCode>(rest));
				EngineLoop.Step(Frame);
				Console.WriteLine("ok");
				break;
			case "release":
				Input.Release(Enum.Parse<KeyCode>(rest));
				EngineLoop.Step(Frame);
				Console.WriteLine("ok");
				break;
			case "show":
				Console.WriteLine("no panel open");
				break;
			case "open":
			case "click":
			case "type":
				Console.WriteLine("no panel is in the build yet");
				break;
			default:
				Console.WriteLine("unknown command: " + command);
				break;
		}
		return true;
	}

	static string FindDataDir()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				if (Directory.Exists(Path.Combine(dir.FullName, "data")))
					return Path.Combine(dir.FullName, "data");
		return "data";
	}
}
