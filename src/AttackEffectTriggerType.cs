/// <summary>
/// When an attack effect fires within a move. 0 is unset (a blank effect from AttackEffect.Get).
/// </summary>
public enum AttackEffectTriggerType
{
	OnMoveStart = 1,
	OnMoveCast = 2,
	OnMoveOver = 3,
}
