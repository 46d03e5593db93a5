using System.Collections.Generic;

/// <summary>
/// A martial skill in the game data: its moves, chokepoints and effects.
/// </summary>
public class MartialSkillInfo
{
	public string ID;
	public ulong ModID;
	public bool CannotCrit;
	public List<ChokepointInfo> ChokepointInfos;
	public Dictionary<string, MartialMoveInfo> MovesInfoMap;
	public List<AttackEffect> AttackEffectList;
	public List<DefenceEffect> DefenceEffectList;
}
