using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A region of a map: its exits and the IDs of the entities in it.
/// </summary>
public class RegionInfo
{
	public string ID;

	public string Name;

	public List<ExitInfo> ExitInfoList = new List<ExitInfo>();

	public List<string> EntityIDList = new List<string>();

	public int CoordX;

	public int CoordY;

	public RegionAttributes Attributes;

	/// <summary>
	/// RegionProperty values by their int; null when the region has none.
	/// </summary>
	public Dictionary<int, int> PropertyMap;

	private LanguageData mLanguageData;

	public Vector2Int GetCoord()
	{
		return new Vector2Int(CoordX, CoordY);
	}

	public void AddEntityID(string id)
	{
		EntityIDList.Add(id);
	}

	/// <summary>
	/// The exit in that direction (an index into MapGameData.DirectionArray), or null.
	/// </summary>
	public ExitInfo GetExitInfo(int direction)
	{
		return ExitInfoList.Find(exitInfo => exitInfo.Direction == direction);
	}

	/// <summary>
	/// True when the region has any of the flags.
	/// </summary>
	public bool CheckAttributes(RegionAttributes attributes)
	{
		return (Attributes & attributes) != 0;
	}

	/// <summary>
	/// The region's texts: its entry in its map's language data, set by MapInfo.SetLanguageData.
	/// </summary>
	public LanguageData GetLanguageData()
	{
		return mLanguageData;
	}

	public void SetLanguageData(LanguageData languageData)
	{
		mLanguageData = languageData;
	}

	public string GetName()
	{
		return mLanguageData.GetText("Name");
	}

	public string GetDesc()
	{
		return mLanguageData.GetText("Desc");
	}

	/// <summary>
	/// The exit in that direction when it can be passed: a flag-dependent one by the map flags set.
	/// The requester is who asks; every exit treats the player and others alike.
	/// </summary>
	public ExitInfo GetPassableExitInfo(int direction, MapEntityData requester)
	{
		var exitInfo = GetExitInfo(direction);
		if (exitInfo == null)
			return null;
		bool flagSet = SingletonMonoBehaviour<MapModel>.Instance.HasMapFlag(exitInfo.Flag);
		switch (exitInfo.Type)
		{
			case ExitType.PassDependsFlag:
			case ExitType.ShowDependsFlag:
				return flagSet ? exitInfo : null;
			case ExitType.HideDependsFlag:
				return flagSet ? null : exitInfo;
			default:
				return exitInfo;
		}
	}
}
