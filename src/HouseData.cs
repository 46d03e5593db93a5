/// <summary>
/// A house on the map by the ID of its building, and the character who owns it.
/// </summary>
public class HouseData
{
	public int BuildingID;

	public int OwnerChrID;
}
