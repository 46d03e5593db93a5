public static class StringExtension
{
	/// <summary>
	/// Replaces each "[key]" tag in the text with the value.
	/// </summary>
	public static string ReplaceParam(this string text, string key, string value)
	{
		return text.Replace("[" + key + "]", value);
	}

	public static System.Text.StringBuilder ReplaceParam(this System.Text.StringBuilder text, string key, string value)
	{
		return text.Replace("[" + key + "]", value);
	}
}
