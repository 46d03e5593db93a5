using System.Collections.Generic;

/// <summary>
/// One item the player has: its ID, the ID of its ItemInfo, and its own property values.
/// </summary>
public class ItemData
{
	public int ID;

	public string InfoID;

	public Dictionary<ItemProperty, int> PropertyMap = new Dictionary<ItemProperty, int>();

	/// <summary>
	/// The item's own value; with withInfo, the kind's base value when the item has none of its own.
	/// </summary>
	public int GetProperty(ItemProperty property, bool withInfo = false)
	{
		if (PropertyMap.TryGetValue(property, out int value))
			return value;
		if (withInfo && SingletonMonoBehaviour<ItemModel>.Instance.TryGetItemInfo(InfoID, out var info))
			info.PropertyMap.TryGetValue(property, out value);
		return value;
	}

	public void SetProperty(ItemProperty property, int value)
	{
		PropertyMap[property] = value;
	}

	/// <summary>
	/// The durability left, and the kind's maximum.
	/// </summary>
	public (int, int) GetDurability()
	{
		SingletonMonoBehaviour<ItemModel>.Instance.TryGetItemInfo(InfoID, out var info);
		int max = 0;
		info?.PropertyMap.TryGetValue(ItemProperty.Durability, out max);
		return (GetProperty(ItemProperty.Durability, true), max);
	}

	public string GetName()
	{
		SingletonMonoBehaviour<ItemModel>.Instance.TryGetItemInfo(InfoID, out var info);
		return info?.GetText("Name");
	}
}
