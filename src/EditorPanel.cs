using System;
using UnityEngine;

/// <summary>
/// The toolbar of an editor panel: a close button and one button per action, named by its label.
/// </summary>
public class EditorPanel : MonoBehaviour
{
	public void Init(Action onClose)
	{
		new TransformContainer(transform)["CloseBtn"].SetButtonOnClick(onClose);
	}

	public void CreateButton(string label, Action onClick)
	{
		var button = new GameObject(label);
		button.transform.SetParent(transform, false);
		var container = new TransformContainer(button.transform);
		container.TextMeshProUGUI.text = label;
		container.SetButtonOnClick(onClick);
	}
}
