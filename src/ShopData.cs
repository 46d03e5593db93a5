using System.Collections.Generic;

/// <summary>
/// A shop kept by a map entity, with the items added to it by triggers.
/// </summary>
public class ShopData
{
	public List<ShopItem> CustomItemList = new List<ShopItem>();
}
