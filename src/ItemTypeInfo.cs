/// <summary>
/// An item category, such as weapons or food; SortID orders the categories.
/// </summary>
public class ItemTypeInfo
{
	public int ID;

	public string NameID;

	public int SortID;
}
