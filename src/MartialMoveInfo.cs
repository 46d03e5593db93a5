using System.Collections.Generic;
using TMPro;

/// <summary>
/// One move of a martial skill. Its name and description are the texts "Name" and "Desc" of its
/// child in the skill's language data, by move ID.
/// </summary>
public class MartialMoveInfo
{
	public string ID;
	public int SkillType;
	public MoveEffectType MoveEffectType;
	/// <summary>
	/// The move's damage power; 0 for a move that deals no damage.
	/// </summary>
	public int Power;
	public bool CannotCrit;
	public bool HideDetail;
	public bool HideInBattle;
	public bool UseOnce;
	/// <summary>
	/// Text ID of who the move targets (self, an enemy, ...).
	/// </summary>
	public string TargetTextID;
	public Dictionary<MartialMoveProperty, float> Properties = new Dictionary<MartialMoveProperty, float>();
	public List<ChildMove> ChildMoveList;
	public Dictionary<string, Trigger> TriggerMap;
	public MovePerformInfo PerformInfo;

	public bool IsDamageMove()
	{
		return Power > 0;
	}

	public bool CheckEffectType(MoveEffectType effectType)
	{
		return (MoveEffectType & effectType) != 0;
	}

	public bool AllowCriticalHit()
	{
		return !CannotCrit;
	}

	public float GetFloatProperty(MartialMoveProperty property)
	{
		Properties.TryGetValue(property, out float value);
		return value;
	}

	/// <summary>
	/// The property truncated toward zero.
	/// </summary>
	public int GetProperty(MartialMoveProperty property)
	{
		return (int)GetFloatProperty(property);
	}

	/// <summary>
	/// Adds the move's description (one line; "" when it has none).
	/// </summary>
	public void GetActiveDesc(MartialSkillInfo martialInfo, Character chr, List<string> texts)
	{
		texts.Add(GetText(martialInfo, "Desc"));
	}

	public void GetPassiveDesc(MartialSkillInfo martialInfo, Character chr, List<string> texts)
	{
		texts.Add(GetText(martialInfo, "Desc"));
	}

	/// <summary>
	/// Writes who the move targets, the size of the area it hits and its range.
	/// </summary>
	public void SetCastAreaTexts(TextMeshProUGUI target, TextMeshProUGUI area, TextMeshProUGUI distance)
	{
		target.text = Singleton<LocalizationManager>.Instance.GetText(TargetTextID);
		area.SetText("{0}", GetProperty(MartialMoveProperty.Area));
		int min = GetProperty(MartialMoveProperty.MinDistance);
		int max = GetProperty(MartialMoveProperty.MaxDistance);
		if (min == max)
			distance.SetText("{0}", min);
		else
			distance.SetText("{0}~{1}", min, max);
	}

	private string GetText(MartialSkillInfo martialInfo, string key)
	{
		var langData = martialInfo.GetLanguageData();
		return langData.ChildMap != null && langData.ChildMap.TryGetValue(ID, out var moveData) ? moveData.GetText(key) : "";
	}
}
