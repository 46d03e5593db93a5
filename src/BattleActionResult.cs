using System;

/// <summary>
/// How an action ended against one target, as flags.
/// </summary>
[Flags]
public enum BattleActionResult
{
	None = 0,
	Critical = 1,
	Dodge = 2,
}
