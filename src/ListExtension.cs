using System.Collections.Generic;

public static class ListExtension
{
	/// <summary>
	/// A random element, or default for an empty list.
	/// </summary>
	public static T GetRandomValue<T>(this List<T> list)
	{
		return list.Count == 0 ? default : list[UnityEngine.Random.Range(0, list.Count)];
	}
}
