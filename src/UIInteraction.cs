using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A row of the entity detail's interaction list: what it runs, and the click handler it hands on to.
/// </summary>
public class UIInteraction : MonoBehaviour, IPointerClickHandler
{
	public delegate void VoidDelegate(GameObject go, PointerEventData eventData);

	public VoidDelegate mOnPointerClick;

	public UIInteractionType Type;

	public string QuestID;

	public int QuestStage;

	public int GeneralInteractionID;

	public string SpecialInteractionID;

	public InquiryData Inquiry;

	public object CustomID;

	public void OnPointerClick(PointerEventData eventData)
	{
		mOnPointerClick?.Invoke(gameObject, eventData);
	}
}
