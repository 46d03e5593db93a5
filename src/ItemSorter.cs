using System.Collections.Generic;

/// <summary>
/// Sorts items by a list of sort options; items that tie on every option keep the order of their IDs.
/// </summary>
public static class ItemSorter
{
	public static void Sort(List<ItemData> items, List<ItemSortOption> options)
	{
		items.Sort((a, b) => Compare(a, b, options));
	}

	private static int Compare(ItemData a, ItemData b, List<ItemSortOption> options)
	{
		var model = SingletonMonoBehaviour<ItemModel>.Instance;
		model.TryGetItemInfo(a.InfoID, out var infoA);
		model.TryGetItemInfo(b.InfoID, out var infoB);
		foreach (var option in options)
		{
			int result;
			switch (option.Key)
			{
				case ItemSortOption.SortKey.Weight:
					result = infoA.Weight.CompareTo(infoB.Weight);
					break;
				case ItemSortOption.SortKey.Name:
					result = string.CompareOrdinal(infoA.GetText("Name"), infoB.GetText("Name"));
					break;
				default:
					result = TypeOrder(infoA).CompareTo(TypeOrder(infoB));
					break;
			}
			if (result != 0)
				return option.Descending ? -result : result;
		}
		return a.ID.CompareTo(b.ID);
	}

	/// <summary>
	/// The SortID of the item's category, then of its kind.
	/// </summary>
	private static (int, int) TypeOrder(ItemInfo info)
	{
		var model = SingletonMonoBehaviour<ItemModel>.Instance;
		var subType = model.GetItemSubTypeInfo(info.SubType);
		return (model.GetItemTypeInfo(subType?.ParentType ?? -1)?.SortID ?? 0, subType?.SortID ?? 0);
	}
}
