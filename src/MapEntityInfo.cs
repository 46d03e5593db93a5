/// <summary>
/// A kind of map entity from data/MapEntityInfo/MapEntityInfos.json.
/// </summary>
public class MapEntityInfo
{
	public string ID;

	public MapEntityType Type;

	public string Name;

	/// <summary>
	/// The editor's catalog group of this kind.
	/// </summary>
	public string Catalog;

	/// <summary>
	/// What the entity stands for, e.g. the item info ID of an Item entity.
	/// </summary>
	public string TargetID;
}
