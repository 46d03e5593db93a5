using System;

/// <summary>
/// The timings an effect type allows, one bit per AttackEffectTriggerType.
/// </summary>
[Flags]
public enum AttackEffectTriggerTypeFlag
{
	None = 0,
	OnMoveStart = 1,
	OnMoveCast = 2,
	OnMoveOver = 4,
}
