using System.Collections.Generic;

/// <summary>
/// An item kind from data/ItemInfo/ItemInfos.json, with the battle effects it gives.
/// </summary>
public class ItemInfo
{
	public string ID;

	public int SubType;

	public ItemInfoAttributes Attributes;

	/// <summary>
	/// The base properties of items of this kind; Durability is the maximum.
	/// </summary>
	public Dictionary<ItemProperty, int> PropertyMap = new Dictionary<ItemProperty, int>();

	public List<AttackEffect> AttackEffectList;

	public List<DefenceEffect> DefenceEffectList;

	public bool CheckAttributes(ItemInfoAttributes attributes)
	{
		return (Attributes & attributes) == attributes;
	}

	public int Weight;

	/// <summary>
	/// The item's texts by key, such as "Name".
	/// </summary>
	public Dictionary<string, string> TextMap = new Dictionary<string, string>();

	/// <summary>
	/// "" for a key that has no text.
	/// </summary>
	public string GetText(string key)
	{
		return TextMap != null && TextMap.TryGetValue(key, out var text) ? text : "";
	}

	/// <summary>
	/// How many of the item one stack holds.
	/// </summary>
	public int MaxStack;

	public EquipmentType EquipType;

	public EquipmentType GetEquipType()
	{
		return EquipType;
	}
}
