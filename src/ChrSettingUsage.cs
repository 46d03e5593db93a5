/// <summary>
/// Where a background may be drawn: at the start of a new game.
/// </summary>
public enum ChrSettingUsage
{
	None,
	Begining,
}
