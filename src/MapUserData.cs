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
}
