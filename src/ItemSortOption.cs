/// <summary>
/// One sort key of an item list and its direction; a list of them sorts by the first, then the next.
/// </summary>
public class ItemSortOption
{
	public enum SortKey
	{
		Type,
		Weight,
		Name,
	}

	public SortKey Key;

	public bool Descending;
}
