using System;
using System.ComponentModel;

/// <summary>
/// Flags of a map region.
/// </summary>
[Flags]
public enum RegionAttributes
{
	None = 0,
	[Description("需要探索")]
	[ToolTip("玩家到过之前，区域显示为未探索")]
	NeedExplore = 1,
	[Description("安全")]
	[ToolTip("区域内不会发生战斗")]
	Safe = 2,
}
