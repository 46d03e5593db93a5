/// <summary>
/// Kinds of battle: Kill is zero and Compete is one, in declaration order.
/// </summary>
public enum BattleType
{
	Kill,
	Compete,
}
