/// <summary>
/// Settings kept across games: which game was loaded last.
/// </summary>
public class GlobalUserSetting
{
	public long LastLoadTime;

	public void SetLastLoadTime(long archiveID)
	{
		LastLoadTime = archiveID;
	}
}
