/// <summary>
/// An equipment position (an EquipmentPosition as int), in the order positions are listed.
/// </summary>
public class EquipmentPositionInfo
{
	public int ID;
}
