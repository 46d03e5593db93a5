
/// <summary>
/// Works out the stats a technique gives a character: the technique's factor for the stat times
/// the character's level in it; attack stats also count the level of the basic skill of the attack
/// type.
/// </summary>
public class CharacterStatUtility : SingletonMonoBehaviour<CharacterStatUtility>
{
	public int CalcDef(Character chr, MartialSkillData data) { return Calc(MartialPropertySortID.DefFactor, chr, -1, data); }
	public int CalcForceDef(Character chr, MartialSkillData data) { return Calc(MartialPropertySortID.ForceDefFactor, chr, -1, data); }
	public int CalcHP(Character chr, MartialSkillData data) { return Calc(MartialPropertySortID.HPFactor, chr, -1, data); }
	public int CalcMP(Character chr, MartialSkillData data) { return Calc(MartialPropertySortID.MPFactor, chr, -1, data); }
	public int CalcDodgeChance(Character chr, MartialSkillData data) { return Calc(MartialPropertySortID.DodgeFactor, chr, -1, data); }
	public int CalcParryChance(Character chr, MartialSkillData data) { return Calc(MartialPropertySortID.ParryFactor, chr, -1, data); }
	public int CalcForceResistance(Character chr, MartialSkillData data) { return Calc(MartialPropertySortID.ForceResistanceFactor, chr, -1, data); }
	public int CalcAtk(Character chr, int attackType, MartialSkillData data) { return Calc(MartialPropertySortID.AtkFactor, chr, attackType, data); }
	public int CalcForceAtk(Character chr, int attackType, MartialSkillData data) { return Calc(MartialPropertySortID.ForceAtkFactor, chr, attackType, data); }
	public int CalcHitChance(Character chr, int attackType, MartialSkillData data) { return Calc(MartialPropertySortID.HitChanceFactor, chr, attackType, data); }
	public int CalcPoZhao(Character chr, int attackType, MartialSkillData data) { return Calc(MartialPropertySortID.PoZhaoFactor, chr, attackType, data); }
	public int CalcForcePenetration(Character chr, int attackType, MartialSkillData data) { return Calc(MartialPropertySortID.ForcePenetrationFactor, chr, attackType, data); }

	/// <summary>
	/// attackType -1: not an attack stat.
	/// </summary>
	private int Calc(MartialPropertySortID property, Character chr, int attackType, MartialSkillData data)
	{
		var info = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetMartialSkillInfo(data.ID);
		if (info == null || !info.Properties.TryGetValue(property.ToString(), out int factor))
			return 0;
		int lvl = data.Lvl;
		if (attackType >= 0)
			lvl += chr.GetBasicMartialSkillByType(attackType)?.Lvl ?? 0;
		return factor * lvl;
	}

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
