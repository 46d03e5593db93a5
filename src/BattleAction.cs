using System.Collections.Generic;

/// <summary>
/// What an entity is doing now: the kind of action, the skill and move used, its targets, and the
/// combo and additional attacks effects have granted.
/// </summary>
public class BattleAction
{
	public BattleActionType ActionType;
	public MartialSkillInfo AtkMartialInfo;
	public MartialSkillData AtkMartialData;
	public MartialMoveInfo AtkMoveInfo;
	public bool MultiMove;
	public bool IsComboEffecting;
	public bool IsChaseEffecting;
	public int ComboCount { get; set; }
	/// <summary>
	/// Target entity ID to the number of additional attacks on it.
	/// </summary>
	public Dictionary<int, int> AdditionalAttackCountMap = new Dictionary<int, int>();
	public List<BattleEntity> Targets = new List<BattleEntity>();
}
