using System.Collections.Generic;

/// <summary>
/// The word filter: the words of data/Text/FilterWords.json may not appear in names.
/// </summary>
public static class TextFilterManager
{
	private static List<string> sWords;

	/// <summary>
	/// True when the text holds a filtered word; result is the text with those words masked by '*'.
	/// </summary>
	public static bool ApplyFilter(string text, out string result)
	{
		sWords = sWords ?? Singleton<DataManager>.Instance.Load<List<string>>("Text/FilterWords", DataType.Game) ?? new List<string>();
		result = text;
		foreach (var word in sWords)
			if (word.Length > 0 && result.Contains(word))
				result = result.Replace(word, new string('*', word.Length));
		return result != text;
	}
}
