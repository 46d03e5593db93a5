/// <summary>
/// Kinds of battle action; the members take the values 0 to 3 in declaration order.
/// </summary>
public enum BattleActionType
{
	CommonAction,
	Martial,
	CounterAttack,
	Kidnap,
}
