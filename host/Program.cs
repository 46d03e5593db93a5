// The start: plays Unity's part. It sets the folders, creates the GlobalManager object as the boot
// scene would, steps the frame loop and reads commands from standard input (see README.md).
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	const float Frame = 0.1f;

	public static void Main()
	{
		DataManager.DataPath = FindDataDir();
		_ = GlobalManager.Instance;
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
				Show();
				break;
			case "open":
				Open(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries));
				break;
			case "click":
				Click(rest, PointerEventData.InputButton.Left);
				break;
			case "rclick":
				Click(rest, PointerEventData.InputButton.Right);
				break;
			case "type":
				string[] pathAndText = rest.Split(' ', 2);
				Type(pathAndText[0], pathAndText.Length > 1 ? pathAndText[1] : "");
				break;
			default:
				Console.WriteLine("unknown command: " + command);
				break;
		}
		return true;
	}

	static void Open(string[] words)
	{
		var args = new object[words.Length - 1];
		for (int i = 1; i < words.Length; i++)
			args[i - 1] = int.TryParse(words[i], out int n) ? n : bool.TryParse(words[i], out bool b) ? b : words[i];
		var panel = UIManager.Instance.OpenUnique(Enum.Parse<PanelEnum>(words[0]), args);
		Console.WriteLine("opened " + panel.name);
	}

	/// <summary>The existing object at that path under the top panel, or null (said so).</summary>
	static GameObject FindUnderTop(string path)
	{
		var panels = UIManager.Instance.OpenPanels;
		if (panels.Count == 0)
		{
			Console.WriteLine("no panel open");
			return null;
		}
		var target = TransformContainer.FindExisting(panels[panels.Count - 1].transform, path);
		if (target == null || !target.gameObject.activeInHierarchy)
			Console.WriteLine("no such object: " + path);
		return target == null || !target.gameObject.activeInHierarchy ? null : target.gameObject;
	}

	/// <summary>Every click handler on the object gets the click, as in Unity.</summary>
	static void Click(string path, PointerEventData.InputButton button)
	{
		var go = FindUnderTop(path);
		if (go == null)
			return;
		if (!go.TryGetComponent(out IPointerClickHandler _))
		{
			Console.WriteLine("nothing to click at " + path);
			return;
		}
		foreach (var handler in go.GetComponentsInChildren<IPointerClickHandler>())
			if (((Component)handler).gameObject == go)
				handler.OnPointerClick(new PointerEventData { button = button });
		Console.WriteLine("clicked " + path);
	}

	static void Type(string path, string text)
	{
		var go = FindUnderTop(path);
		if (go == null)
			return;
		if (go.TryGetComponent(out TMP_InputField tmpField))
		{
			tmpField.text = text;
			tmpField.onEndEdit.Invoke(text);
		}
		else if (go.TryGetComponent(out InputField field))
		{
			field.text = text;
			field.onEndEdit.Invoke(text);
		}
		else
		{
			Console.WriteLine("no input field at " + path);
			return;
		}
		Console.WriteLine("typed " + path);
	}

	/// <summary>Prints each open panel, bottom first, then every active object under it with its text (and a text's colour unless white).</summary>
	static void Show()
	{
		var panels = UIManager.Instance.OpenPanels;
		if (panels.Count == 0)
			Console.WriteLine("no panel open");
		foreach (var panel in panels)
		{
			Console.WriteLine("[" + panel.name + "]");
			ShowChildren(panel.transform, "");
		}
	}

	static void ShowChildren(Transform parent, string prefix)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			var child = parent.GetChild(i);
			if (!child.gameObject.activeSelf)
				continue;
			string path = prefix + child.name, text = null;
			if (child.TryGetComponent(out TMP_Text label)) text = label.text + (label.color != Color.white ? " " + label.color : "");
			else if (child.TryGetComponent(out TMP_InputField tmpField)) text = tmpField.text;
			else if (child.TryGetComponent(out InputField field)) text = field.text;
			else if (child.TryGetComponent(out Toggle toggle)) text = toggle.isOn ? "on" : "off";
			Console.WriteLine("  " + path + (text == null ? "" : ": " + text));
			ShowChildren(child, path + "/");
		}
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
