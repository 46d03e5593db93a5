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
			case "hover":
				Point<IPointerEnterHandler>(rest, h => h.OnPointerEnter(new PointerEventData()), "hovered ");
				break;
			case "leave":
				Point<IPointerExitHandler>(rest, h => h.OnPointerExit(new PointerEventData()), "left ");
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
		{
			if (words[i].StartsWith("chr:") && int.TryParse(words[i].Substring(4), out int id))
			{
				args[i - 1] = CharacterModel.Instance.GetChrByID(id);
				if (args[i - 1] == null)
				{
					Console.WriteLine("no such character: " + id);
					return;
				}
			}
			else
				args[i - 1] = int.TryParse(words[i], out int n) ? n : bool.TryParse(words[i], out bool b) ? b : words[i];
		}
		var panelEnum = Enum.Parse<PanelEnum>(words[0]);
		if (panelEnum == PanelEnum.Dialog)
		{
			// As the game opens one: a dialog of that ID and text, then one "Dialog.CreateButton" per button.
			var panel = UIManager.Instance.OpenUnique(panelEnum, new DialogData { Type = DialogType.Normal, DialogID = words[1], Content = words.Length > 2 ? words[2] : "" });
			for (int i = 3; i < words.Length; i++)
				EventDispatcher.Broadcast("Dialog.CreateButton", words[1], i - 3, words[i]);
			Console.WriteLine("opened " + panel.name);
			return;
		}
		Console.WriteLine("opened " + UIManager.Instance.OpenUnique(panelEnum, args).name);
	}

	/// <summary>The existing active object at that path under the open panels, topmost first, or null (said so).</summary>
	static GameObject FindUnderPanels(string path)
	{
		var panels = UIManager.Instance.OpenPanels;
		if (panels.Count == 0)
		{
			Console.WriteLine("no panel open");
			return null;
		}
		for (int i = panels.Count - 1; i >= 0; i--)
		{
			var target = TransformContainer.FindExisting(panels[i].transform, path);
			if (target != null && target.gameObject.activeInHierarchy)
				return target.gameObject;
		}
		Console.WriteLine("no such object: " + path);
		return null;
	}

	/// <summary>Every click handler on the object gets the click, as in Unity.</summary>
	static void Click(string path, PointerEventData.InputButton button)
	{
		Point<IPointerClickHandler>(path, h => h.OnPointerClick(new PointerEventData { button = button }), "clicked ");
	}

	/// <summary>Every handler of that kind on the object gets the pointer event, as in Unity.</summary>
	static void Point<T>(string path, Action<T> send, string done)
	{
		var go = FindUnderPanels(path);
		if (go == null)
			return;
		if (!go.TryGetComponent(out T _))
		{
			Console.WriteLine("nothing to take it at " + path);
			return;
		}
		// Only the object's own handlers, compared by reference: a click may destroy the children,
		// and two destroyed objects compare equal.
		foreach (var handler in go.GetComponentsInChildren<T>())
			if ((object)((Component)(object)handler).gameObject == go)
				send(handler);
		Console.WriteLine(done + path);
	}

	static void Type(string path, string text)
	{
		var go = FindUnderPanels(path);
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
