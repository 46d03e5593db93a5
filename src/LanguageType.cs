/// <summary>
/// Kinds of language data kept outside the LanguageDataType set.
/// </summary>
public enum LanguageType
{
	ModifierTerrainEffect = 14,
}
