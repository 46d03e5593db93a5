/// <summary>
/// A building of the school; InfoID is its kind.
/// </summary>
public class BuildingData
{
	public int ID;

	public int InfoID;
}
