/// <summary>
/// The saved game clock, held as a total count of minutes.
/// </summary>
public class TimeUserData
{
	public int TotalMinutes;
}
