/// <summary>
/// A kind of item a shop can stock: season and quality are 0-based; Dirty marks it as not yet stocked.
/// </summary>
public class ShopItem
{
	public string InfoID;

	public int Season;

	public int MinAmount;

	public int MaxAmount;

	public float Probability;

	public int Quality;

	public bool Dirty;
}
