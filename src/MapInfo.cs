using System.Collections.Generic;

/// <summary>
/// A map from data/Map/&lt;ID&gt;/&lt;ID&gt;.json: its regions by ID.
/// </summary>
public class MapInfo
{
	public string ID;

	public string Name;

	public Dictionary<string, RegionInfo> RegionDataDict = new Dictionary<string, RegionInfo>();

	/// <summary>
	/// The region one enters the map at.
	/// </summary>
	public string StartRegionID;

	public string GetName()
	{
		return Singleton<LocalizationManager>.Instance.GetText(Name);
	}
}
