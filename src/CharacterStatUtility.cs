/// <summary>
/// Works out the stats that follow from others.
/// </summary>
public class CharacterStatUtility : SingletonMonoBehaviour<CharacterStatUtility>
{
	/// <summary>
	/// Sums the modifiers' changes afresh and keeps each current value within its maximum.
	/// </summary>
	public void UpdateAllStat(Character chr)
	{
		chr.UpdateModifierProperties(ModifierRefreshType.None);
		foreach (var type in new System.Collections.Generic.List<CharacterPropertyType>(chr.RawValueMap.Keys))
			if (chr.BaseValueMap.ContainsKey(type))
				chr.SetStatRawValue(type, chr.GetCurrentValue(type));
	}
}
