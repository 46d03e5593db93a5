/// <summary>
/// How a kind of equipment is described: ShowFormatTextID takes the item's name and quality.
/// </summary>
public class EquipmentTypeInfo
{
	public string ShowFormatTextID;
}
