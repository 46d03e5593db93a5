using System.Collections.Generic;

public class MapUserData
{
	public string CurMapID;

	public string CurRegionID;

	public MapPlayerState State;

	public string TeleportMapID;

	public string TeleportRegionID;

	public int TeleportQuarter;

	public Dictionary<string, MapData> MapDataMap = new Dictionary<string, MapData>();

	/// <summary>
	/// The characters out on the map with the player.
	/// </summary>
	public List<int> DispatchedChrIDList = new List<int>();

	/// <summary>
	/// The regions the player has been in, as "map/region".
	/// </summary>
	public List<string> ExploredRegionList = new List<string>();

	public List<string> MapFlagList = new List<string>();
}
