using System;

/// <summary>
/// The changes after which a modifier's property values are worked out again.
/// </summary>
[Flags]
public enum ModifierRefreshType
{
	None = 0,
	HPChanged = 1,
	MPChanged = 2,
}
