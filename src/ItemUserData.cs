using System.Collections.Generic;

public class ItemUserData
{
	public Dictionary<int, ItemData> ItemDataMap = new Dictionary<int, ItemData>();

	/// <summary>
	/// The vault and the other inventories; none until a new game fills them.
	/// </summary>
	public InventoryCollection Inventory;

	/// <summary>
	/// Item info ID → the amount packed for travel by default.
	/// </summary>
	public Dictionary<string, int> DefaultTravelItemMap = new Dictionary<string, int>();

	public int Money;
}
