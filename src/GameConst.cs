/// <summary>
/// Shared game constants; one day is 1440 minutes.
/// </summary>
public static class GameConst
{
	public const int OneDayMinutes = 24 * 60;
}
