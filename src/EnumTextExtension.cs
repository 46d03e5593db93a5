using System;
using System.ComponentModel;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the editors show for an enum member, read off its attributes: its name (Description, or
/// the member name when it has none), its tooltip and its range.
/// </summary>
public static class EnumTextExtension
{
	private static T GetAttribute<T>(Enum e) where T : Attribute
	{
		return e.GetType().GetField(e.ToString())?.GetCustomAttribute<T>();
	}

	public static string ToChinese(this Enum e)
	{
		return GetAttribute<DescriptionAttribute>(e)?.Description ?? e.ToString();
	}

	public static string GetCustomTooltip(this Enum e)
	{
		return GetAttribute<ToolTipAttribute>(e)?.Text;
	}

	public static (int min, int max) GetRangeInt(this Enum e)
	{
		var range = GetAttribute<RangeAttribute>(e);
		return ((int)range.min, (int)range.max);
	}
}
