/// <summary>
/// Dialog kinds, numbered 0 to 3 from Normal to Custom; Normal is the default.
/// </summary>
public enum DialogType
{
	Normal,
	Criminal,
	RandomQuest,
	Custom,
}
