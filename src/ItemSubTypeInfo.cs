/// <summary>
/// A kind within an item category; isOptionalInPreparation marks kinds that can be packed for travel.
/// </summary>
public class ItemSubTypeInfo
{
	public int ID;

	public int ParentType;

	public bool isOptionalInPreparation;

	public int SortID;
}
