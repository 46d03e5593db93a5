using System.Collections.Generic;

/// <summary>
/// One move of a martial skill.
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
}
