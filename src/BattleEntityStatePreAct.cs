/// <summary>
/// The state of a battle entity's figure just before it acts.
/// </summary>
public class BattleEntityStatePreAct
{
}
