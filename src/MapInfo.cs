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

	public string MapCenterID;

	public ulong ModID;

	private LanguageData mLanguageData;

	public LanguageData GetLanguageData()
	{
		return mLanguageData;
	}

	/// <summary>
	/// Each region's texts are its entry in ChildMap, made from its Name when missing.
	/// </summary>
	public void SetLanguageData(LanguageData languageData)
	{
		mLanguageData = languageData;
		if (languageData.ChildMap == null)
			languageData.ChildMap = new Dictionary<string, LanguageData>();
		foreach (var kv in RegionDataDict)
		{
			if (!languageData.ChildMap.TryGetValue(kv.Key, out var data))
			{
				data = new LanguageData { ID = kv.Key, Type = LanguageDataType.Map };
				data.SetText("Name", kv.Value.Name);
				languageData.ChildMap[kv.Key] = data;
			}
			kv.Value.SetLanguageData(data);
		}
	}

	public string GetName()
	{
		return mLanguageData.GetText("Name");
	}
}
