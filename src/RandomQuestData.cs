/// <summary>
/// A random quest running in a save: its kind, and the character and region it is about.
/// </summary>
public class RandomQuestData
{
	public int ID;

	public string InfoID;

	public int TargetChrID;

	public string LocationID;

	public string RegionID;
}
