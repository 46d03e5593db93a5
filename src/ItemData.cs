/// <summary>
/// One item the player has: its ID and the ID of its ItemInfo.
/// </summary>
public class ItemData
{
	public int ID;

	public string InfoID;
}
