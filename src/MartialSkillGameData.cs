using System.Collections.Generic;

public class MartialSkillGameData : BaseGameData
{
	public Dictionary<int, MartialSkillTypeInfo> SkillTypeInfoMap;
	/// <summary>
	/// Effect types in the order the editor lists them; a new effect takes the first.
	/// </summary>
	public List<AttackEffectType> SortedAttackEffectTypes;
	public List<DefenceEffectType> SortedDefenceEffectTypes;
	/// <summary>
	/// AttackEffectTriggerType (as int) to its AttackEffectTriggerTypeFlag bit.
	/// </summary>
	public Dictionary<int, int> AttackEffectTriggerTypeFlagMap;
	public Dictionary<AttackEffectType, AttackEffectConfig> AttackEffectConfigMap;
	public Dictionary<DefenceEffectType, DefenceEffectConfig> DefenceEffectConfigMap;
	/// <summary>
	/// The features by ID, the MP cost factor of each grade, and each grade's name (text ID) and colour.
	/// </summary>
	public List<MartialFeature> MartialFeatureList;
	public List<float> MPCostFactorTable;
	public List<string> GradeNameList;
	public List<string> GradeColorList;
}
