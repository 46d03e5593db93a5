using System.Collections.Generic;

/// <summary>
/// An item kind from data/ItemInfo/ItemInfos.json, with the battle effects it gives.
/// </summary>
public class ItemInfo
{
	public string ID;

	public List<AttackEffect> AttackEffectList;

	public List<DefenceEffect> DefenceEffectList;
}
