using System.Collections.Generic;

/// <summary>
/// Keeps the item infos of one category (-1: all) whose name holds the keyword (none: any name).
/// ItemModel pools the filters.
/// </summary>
public class ItemFilter
{
	public int ItemType = -1;

	public string Keyword;

	public bool Match(ItemInfo info)
	{
		return (ItemType == -1 || SingletonMonoBehaviour<ItemModel>.Instance.GetItemType(info.ID) == ItemType)
			&& (string.IsNullOrEmpty(Keyword) || info.GetText("Name").Contains(Keyword));
	}

	/// <summary>
	/// Adds the infos of the items that match, each once, in the items' order.
	/// </summary>
	public void Apply(List<ItemData> items, List<ItemInfo> result)
	{
		foreach (var item in items)
			if (SingletonMonoBehaviour<ItemModel>.Instance.TryGetItemInfo(item.InfoID, out var info) && !result.Contains(info) && Match(info))
				result.Add(info);
	}

	public void Apply(List<ItemInfo> infos, List<ItemInfo> result)
	{
		foreach (var info in infos)
			if (Match(info))
				result.Add(info);
	}

	public void Reset()
	{
		ItemType = -1;
		Keyword = null;
	}
}
