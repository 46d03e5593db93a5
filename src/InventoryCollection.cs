using System.Collections.Generic;

/// <summary>
/// The save's inventories by type, and the sort options the item lists keep under their keys.
/// </summary>
public class InventoryCollection
{
	public Dictionary<InventoryType, Inventory> InventoryMap = new Dictionary<InventoryType, Inventory>();

	public Dictionary<string, List<ItemSortOption>> SortOptionMap = new Dictionary<string, List<ItemSortOption>>();

	public Inventory this[InventoryType type]
	{
		get
		{
			if (!InventoryMap.TryGetValue(type, out var inventory))
				InventoryMap[type] = inventory = new Inventory();
			return inventory;
		}
	}

	/// <summary>
	/// The options kept under that key; none kept: an empty list.
	/// </summary>
	public List<ItemSortOption> GetSortOptions(string key)
	{
		return SortOptionMap.TryGetValue(key, out var options) ? options : new List<ItemSortOption>();
	}

	public void UpdateSortOptions(string key, List<ItemSortOption> options)
	{
		SortOptionMap[key] = new List<ItemSortOption>(options);
	}
}
