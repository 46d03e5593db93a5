using System.Collections.Generic;

/// <summary>
/// The texts of one game object by key, with the texts of its parts in ChildMap.
/// </summary>
public class LanguageData
{
	public string ID;

	public int Type;

	public Dictionary<string, string> Map = new Dictionary<string, string>();

	public Dictionary<string, LanguageData> ChildMap;

	public void SetText(string key, string text)
	{
		if (Map == null)
			Map = new Dictionary<string, string>();
		Map[key] = text;
	}

	/// <summary>
	/// "" for a key that has no text.
	/// </summary>
	public string GetText(string key)
	{
		if (Map != null && key != null && Map.TryGetValue(key, out var text))
			return text ?? "";
		return "";
	}

	/// <summary>
	/// The texts of a part by key.
	/// </summary>
	public LanguageData this[string key] => ChildMap[key];
}
