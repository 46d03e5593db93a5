using System.Collections.Generic;

/// <summary>
/// A packed set of game data with its texts, by ID.
/// </summary>
public class BuildPackData<T>
{
	public Dictionary<string, T> DataMap;

	public Dictionary<string, LanguageData> TextMap;
}
