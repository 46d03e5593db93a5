using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Runs its action when the object gets a right click.
/// </summary>
public class UIRightClickListener : MonoBehaviour, IPointerClickHandler
{
	public Action<GameObject, PointerEventData> onRightClick;

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Right)
			onRightClick?.Invoke(gameObject, eventData);
	}
}
