using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hotkeys by HotkeyType and their keys. The number keys 1 to 9 and 0 are Interaction0 to
/// Interaction9: each sends "EntityDetail.OnInteraction" with its number, 1 to 10.
/// </summary>
public class HotkeyManager : SingletonMonoBehaviour<HotkeyManager>
{
	public readonly Dictionary<HotkeyType, KeyCode> KeyMap = new Dictionary<HotkeyType, KeyCode>();

	private void Awake()
	{
		for (int i = 0; i < 10; i++)
			KeyMap[HotkeyType.Interaction0 + i] = KeyCode.Alpha0 + (i + 1) % 10;
	}

	private void Update()
	{
		for (int i = 0; i < 10; i++)
			if (Input.GetKeyDown(KeyMap[HotkeyType.Interaction0 + i]))
				EventDispatcher.Broadcast("EntityDetail.OnInteraction", i + 1);
	}
}
