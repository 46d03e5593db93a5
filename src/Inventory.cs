using System;
using System.Collections.Generic;

/// <summary>
/// A store of items, such as the school's vault: the IDs of the items it holds.
/// </summary>
public class Inventory
{
	public List<int> ItemIDList = new List<int>();

	public void AddItem(ItemData item)
	{
		ItemIDList.Add(item.ID);
	}

	/// <summary>
	/// Adds to result the items of that category (-1: any) that pass filter.
	/// </summary>
	public void CopyFilteredItemsByTypeTo(int type, Func<ItemData, bool> filter, List<ItemData> result)
	{
		var model = SingletonMonoBehaviour<ItemModel>.Instance;
		foreach (int id in ItemIDList)
		{
			var item = model.GetItemDataByID(id);
			if (item != null && (type == -1 || model.GetItemType(item.InfoID) == type) && (filter == null || filter(item)))
				result.Add(item);
		}
	}

	/// <summary>
	/// How many items of that info it holds.
	/// </summary>
	public int GetItemAmount(string infoID)
	{
		int amount = 0;
		foreach (int id in ItemIDList)
			if (SingletonMonoBehaviour<ItemModel>.Instance.GetItemDataByID(id)?.InfoID == infoID)
				amount++;
		return amount;
	}
}
