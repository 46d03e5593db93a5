using System.Collections.Generic;

/// <summary>
/// The map game data from data/GameData/Map.json: the eight steps to the neighbours of a cell
/// (row by row from the top left, the centre left out, so i and 7 - i are opposite) and the
/// region templates by ID.
/// </summary>
public class MapGameData : BaseGameData
{
	public string HiddenMapID;

	public Direction[] DirectionArray;

	public Dictionary<string, RegionTemplate> RegionTemplateMap = new Dictionary<string, RegionTemplate>();
}
