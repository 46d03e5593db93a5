/// <summary>
/// The kinds of LanguageData; LanguageData.Type holds one of these ints.
/// </summary>
public static class LanguageDataType
{
	public const int Trigger = 13;

	public const int Map = 5;
}
