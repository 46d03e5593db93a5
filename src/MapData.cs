using System.Collections.Generic;

/// <summary>
/// A map as it is in a save: its regions with the entities standing in them now. It is made from
/// the map's info the first time the map is used.
/// </summary>
public class MapData
{
	public string ID;

	public Dictionary<string, RegionInfo> RegionDataDict = new Dictionary<string, RegionInfo>();
}
