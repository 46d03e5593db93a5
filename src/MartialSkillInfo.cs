using System.Collections.Generic;
using System.Text;

/// <summary>
/// A martial skill in the game data: its kinds, grade, feature, property factors, moves,
/// chokepoints and effects. Its texts (name, description, requirements, and each move's texts as a
/// child by move ID) are in MartialSkillModel's text map.
/// </summary>
public class MartialSkillInfo
{
	public string ID;
	public ulong ModID;
	public bool CannotCrit;
	public bool ForbidWrite;
	public int Grade;
	public int Feature;
	public float ConversionFactor;
	public List<int> TypeList = new List<int>();
	/// <summary>
	/// Property factor name (a MartialPropertySortID name) to its value.
	/// </summary>
	public Dictionary<string, int> Properties = new Dictionary<string, int>();
	public MartialKnowledgeImpact ImpactKnowledge;
	public List<ChokepointInfo> ChokepointInfos;
	public Dictionary<string, MartialMoveInfo> MovesInfoMap;
	/// <summary>
	/// Skill type to the IDs of the normal, active and passive moves of that type.
	/// </summary>
	public Dictionary<int, List<string>> NormalMovesListMap;
	public Dictionary<int, List<string>> ActiveMovesListMap = new Dictionary<int, List<string>>();
	public Dictionary<int, List<string>> PassiveMovesListMap = new Dictionary<int, List<string>>();
	public List<AttackEffect> AttackEffectList;
	public List<DefenceEffect> DefenceEffectList;

	public LanguageData GetLanguageData()
	{
		return SingletonMonoBehaviour<MartialSkillModel>.Instance.GetMartialLanguageData(ID);
	}

	public string GetName()
	{
		return GetLanguageData().GetText("Name");
	}

	public string GetDesc()
	{
		return GetLanguageData().GetText("Desc");
	}

	/// <summary>
	/// The name in its grade's colour.
	/// </summary>
	public string GetColorName()
	{
		return Custom.Util.SetTextColor(SingletonMonoBehaviour<MartialSkillModel>.Instance.mGameData.GradeColorList[Grade], GetName());
	}

	public string GetGradeName()
	{
		return Singleton<LocalizationManager>.Instance.GetText(SingletonMonoBehaviour<MartialSkillModel>.Instance.mGameData.GradeNameList[Grade]);
	}

	/// <summary>
	/// Null for an unknown or null ID.
	/// </summary>
	public MartialMoveInfo GetMoveInfo(string moveID)
	{
		if (moveID != null && MovesInfoMap != null && MovesInfoMap.TryGetValue(moveID, out var info))
			return info;
		return null;
	}

	/// <summary>
	/// The character's knowledge level over the level the technique needs (1 without a character
	/// or a needed knowledge).
	/// </summary>
	public float GetKnowledgeFactor(Character chr)
	{
		if (chr == null || ImpactKnowledge == null || ImpactKnowledge.MinLvl <= 0)
			return 1f;
		int lvl = chr.KnowledgeSkills != null && chr.KnowledgeSkills.TryGetValue(ImpactKnowledge.KnowledgeID, out var data) ? data.Lvl : 0;
		return (float)lvl / ImpactKnowledge.MinLvl;
	}

	/// <summary>
	/// The requirements to learn the technique, as written in its texts ("" for none).
	/// </summary>
	public string GetRequirementsText()
	{
		return GetLanguageData().GetText("Requirements");
	}

	/// <summary>
	/// One line per chokepoint with a description.
	/// </summary>
	public string GetChokepointText()
	{
		var lines = new List<string>();
		foreach (var info in ChokepointInfos)
			if (!string.IsNullOrEmpty(info.Desc))
				lines.Add(info.Desc);
		return string.Join("\n", lines);
	}
}
