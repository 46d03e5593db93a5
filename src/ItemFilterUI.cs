using System;
using TMPro;
using UnityEngine;

/// <summary>
/// The search field of an item list: the keyword typed there goes to the list's filter, then the
/// list is redrawn.
/// </summary>
public class ItemFilterUI : MonoBehaviour
{
	[SerializeField] private TMP_InputField m_KeywordInput;

	private ItemFilter mFilter;

	public void Init(Action onChanged)
	{
		m_KeywordInput.onEndEdit.RemoveAllListeners();
		m_KeywordInput.onEndEdit.AddListener(text =>
		{
			mFilter.Keyword = text;
			onChanged();
		});
	}

	/// <summary>
	/// Edits that filter from now on and shows its keyword.
	/// </summary>
	public void SetData(ItemFilter filter, int layer)
	{
		mFilter = filter;
		m_KeywordInput.SetTextWithoutNotify(filter.Keyword);
	}
}
