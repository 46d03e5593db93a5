using System;

/// <summary>
/// States a modifier puts on (or keeps off) a character, as flags.
/// </summary>
[Flags]
public enum ModifierState
{
	None = 0,
	CannotCombo = 1,
	NoAdditionalAttack = 2,
	CannotCrit = 4,
	AvoidCrit = 8,
}
