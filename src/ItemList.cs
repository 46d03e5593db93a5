using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of rows cloned from a hidden template child. Rows taken away are hidden and kept for
/// reuse; rows are named by their index.
/// </summary>
public class ItemList : MonoBehaviour
{
	public Transform m_template;

	private readonly List<Transform> mItemList = new List<Transform>();

	private readonly List<Transform> mPoolList = new List<Transform>();

	private Action<Transform, int> mOnItem;

	public int Count => mItemList.Count;

	private void Awake()
	{
		m_template.gameObject.SetActive(false);
	}

	/// <summary>
	/// Drops the rows made so far; onItem draws a row for SetDynamicTotalCount.
	/// </summary>
	public void Init(Action<Transform, int> onItem = null)
	{
		Clear();
		mOnItem = onItem;
	}

	public Transform GetItem(int index)
	{
		return mItemList[index];
	}

	public Transform InstantiateItem(int siblingIndex = -1)
	{
		Transform item;
		if (mPoolList.Count > 0)
		{
			item = mPoolList[mPoolList.Count - 1];
			mPoolList.RemoveAt(mPoolList.Count - 1);
		}
		else
		{
			item = Instantiate(m_template, transform);
		}
		int index = siblingIndex < 0 || siblingIndex > mItemList.Count ? mItemList.Count : siblingIndex;
		item.SetAsLastSibling();
		if (index < mItemList.Count)
			item.SetSiblingIndex(mItemList[index].GetSiblingIndex());
		mItemList.Insert(index, item);
		item.gameObject.SetActive(true);
		Rename();
		return item;
	}

	/// <summary>
	/// Keeps the first count rows and hides the rest.
	/// </summary>
	public void TrimItem(int count)
	{
		while (mItemList.Count > count)
			RemoveItem(mItemList.Count - 1);
	}

	public void RemoveItem(int index)
	{
		Transform item = mItemList[index];
		mItemList.RemoveAt(index);
		item.gameObject.SetActive(false);
		mPoolList.Add(item);
		Rename();
	}

	public void Clear()
	{
		Clear(false);
	}

	/// <summary>
	/// Takes every row away; destroy drops them instead of keeping them for reuse.
	/// </summary>
	public void Clear(bool destroy)
	{
		TrimItem(0);
		if (!destroy)
			return;
		foreach (var item in mPoolList)
			Destroy(item.gameObject);
		mPoolList.Clear();
	}

	/// <summary>
	/// Makes exactly count rows and draws each through the Init callback.
	/// </summary>
	public void SetDynamicTotalCount(int count)
	{
		TrimItem(count);
		while (mItemList.Count < count)
			InstantiateItem();
		for (int i = 0; i < count; i++)
			mOnItem?.Invoke(mItemList[i], i);
	}

	private void Rename()
	{
		for (int i = 0; i < mItemList.Count; i++)
			mItemList[i].name = mItemList[i].gameObject.name = i.ToString();
	}
}
