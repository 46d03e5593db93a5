/// <summary>
/// Positions for battle effects; SelfBottomSlot is the only value and equals zero.
/// </summary>
public enum BattleEffectPosition
{
	SelfBottomSlot,
}
