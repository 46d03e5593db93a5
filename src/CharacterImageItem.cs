using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A character's portrait: it shows the character it was set to, at its scale, and a click on it
/// runs the click callback.
/// </summary>
public class CharacterImageItem : MonoBehaviour, IPointerClickHandler
{
	public float Scale = 1f;

	public int ChrID;

	private Action mOnClick;

	public static CharacterImageItem Get(Transform root, float scale, Action onClick)
	{
		var item = root.GetComponent<CharacterImageItem>() ?? root.gameObject.AddComponent<CharacterImageItem>();
		item.Scale = scale;
		item.mOnClick = onClick;
		root.localScale = new Vector3(scale, scale, 1);
		return item;
	}

	/// <summary>
	/// The character's portrait; showEquipment tells whether its equipment is drawn over it.
	/// </summary>
	public void SetCharacterImageSet(Character chr, bool showEquipment)
	{
		ShowEquipment = showEquipment;
		SetCharacterImageSet(chr);
	}

	public bool ShowEquipment = true;

	public void SetCharacterImageSet(Character chr)
	{
		ChrID = chr.ID;
		gameObject.SetActive(true);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		mOnClick?.Invoke();
	}

	public void Dispose()
	{
		mOnClick = null;
		Destroy(this);
	}

	/// <summary>
	/// Shows a portrait set (with the clothes' item kind, at an age) as the text of "Text".
	/// </summary>
	public void SetCharacterImageSet(CharacterImageSet imageSet, string equipInfoID, int age)
	{
		ImageSet = imageSet;
		transform.Find("Text").GetComponent<TMPro.TextMeshProUGUI>().text = imageSet + " " + equipInfoID + " " + age;
	}

	public CharacterImageSet ImageSet;
}
