using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The sort buttons of an item list, one per sort key ("TypeBtn", "WeightBtn", "NameBtn"): a click
/// makes that key the first one, or turns its direction when it already is, and hands on the new
/// options. m_OrderText shows the order.
/// </summary>
public class ItemSorterUI : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI m_OrderText;

	private readonly List<ItemSortOption> mOptions = new List<ItemSortOption>();

	private Action<List<ItemSortOption>> mOnChanged;

	public void Init(int layer, Action<List<ItemSortOption>> onChanged)
	{
		mOnChanged = onChanged;
		foreach (ItemSortOption.SortKey key in Enum.GetValues(typeof(ItemSortOption.SortKey)))
		{
			var button = transform.Find(key + "Btn").GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => SortBy(key));
		}
	}

	/// <summary>
	/// Shows the options kept under that key.
	/// </summary>
	public void SetData(string key)
	{
		mOptions.Clear();
		mOptions.AddRange(SingletonMonoBehaviour<ItemModel>.Instance.Inventory.GetSortOptions(key));
		ShowOrder();
	}

	private void SortBy(ItemSortOption.SortKey key)
	{
		int index = mOptions.FindIndex(option => option.Key == key);
		var first = new ItemSortOption { Key = key, Descending = index == 0 && !mOptions[0].Descending };
		if (index >= 0)
			mOptions.RemoveAt(index);
		mOptions.Insert(0, first);
		ShowOrder();
		mOnChanged(mOptions);
	}

	private void ShowOrder()
	{
		m_OrderText.text = string.Join(" ", mOptions.ConvertAll(option => option.Key + (option.Descending ? "↓" : "↑")));
	}
}
