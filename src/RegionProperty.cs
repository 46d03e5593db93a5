using System.ComponentModel;
using UnityEngine;

/// <summary>
/// Numbers of a map region, each within its range.
/// </summary>
public enum RegionProperty
{
	[Description("危险度")]
	[ToolTip("区域内遇敌的可能")]
	[Range(0, 100)]
	Danger,
	[Description("繁荣度")]
	[ToolTip("区域内商铺的货物多少")]
	[Range(0, 10)]
	Prosperity,
}
