using System;

/// <summary>
/// A move's effect kinds as flags; 0 is a move without effect, Special a finishing move (必杀技).
/// </summary>
[Flags]
public enum MoveEffectType
{
	None = 0,
	Special = 1,
}
