using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A list that draws one row per data item: a new row is set up once through
/// onDynamicItemInstantiate, and every row is drawn through the Init callback on each UpdateList.
/// </summary>
public class DynamicItemList : ItemList
{
	public enum UIDataType
	{
		Generic,
	}

	public Action<Transform> onDynamicItemInstantiate;

	private readonly List<object> mDataList = new List<object>();

	private readonly HashSet<Transform> mSetUpRows = new HashSet<Transform>();

	public void Init(UIDataType dataType, Action<Transform, int> updateItem)
	{
		Init((row, index) =>
		{
			if (mSetUpRows.Add(row))
				onDynamicItemInstantiate?.Invoke(row);
			updateItem(row, index);
		});
	}

	/// <summary>
	/// Keeps a copy of the items, so the caller may reuse its list.
	/// </summary>
	public void SetDataList<T>(List<T> dataList)
	{
		mDataList.Clear();
		foreach (var data in dataList)
			mDataList.Add(data);
	}

	public bool TryGetData<T>(int index, out T data)
	{
		if (index >= 0 && index < mDataList.Count && mDataList[index] is T item)
		{
			data = item;
			return true;
		}
		data = default;
		return false;
	}

	public bool TryGetItemIndex(Transform row, out int index)
	{
		for (index = 0; index < Count; index++)
			if (GetItem(index) == row)
				return true;
		index = -1;
		return false;
	}

	/// <summary>
	/// Draws the rows; resetPos scrolls back to the top.
	/// </summary>
	public void UpdateList(bool resetPos)
	{
		SetDynamicTotalCount(mDataList.Count);
		if (resetPos)
			GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
	}

	public void ClearList()
	{
		mDataList.Clear();
		Clear();
	}
}
