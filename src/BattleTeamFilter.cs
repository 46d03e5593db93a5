/// <summary>
/// Which teams a battlefield effect acts on, seen from its owner.
/// </summary>
public enum BattleTeamFilter
{
	All,
	Enemy,
	Teammate,
}
