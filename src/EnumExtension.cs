using System;
using System.Collections.Generic;

public static class EnumExtension
{
	private static readonly Dictionary<(Type, int), string> sNameMap = new Dictionary<(Type, int), string>();

	/// <summary>
	/// The member name of the value, as ToString gives it, cached per type and value.
	/// </summary>
	public static string FastToString(this Enum e, int value)
	{
		var key = (e.GetType(), value);
		if (!sNameMap.TryGetValue(key, out var name))
			sNameMap[key] = name = e.ToString();
		return name;
	}
}
