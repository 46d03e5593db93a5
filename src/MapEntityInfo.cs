/// <summary>
/// A kind of map entity from data/MapEntityInfo/MapEntityInfos.json.
/// </summary>
public class MapEntityInfo
{
	public string ID;

	public MapEntityType Type;
}
