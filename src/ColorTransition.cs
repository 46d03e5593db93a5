using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tints its graphic: normal colour while interactable, grey otherwise.
/// </summary>
public class ColorTransition : MonoBehaviour
{
	public Graphic TargetGraphic;

	private bool mInteractable = true;

	public bool interactable
	{
		get => mInteractable;
		set
		{
			mInteractable = value;
			TargetGraphic.color = value ? Color.white : new Color(0.5f, 0.5f, 0.5f);
		}
	}
}
