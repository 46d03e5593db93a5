/// <summary>
/// A point store kept by a map entity, from data/PointStore/PointStores.json.
/// </summary>
public class PointStoreInfo
{
	public string ID;
}
