/*
 * Game data that maps integer keys to AllianceInfo entries; the map starts empty.
 */
using System.Collections.Generic;

public class AllianceGameData : BaseGameData
{
	public Dictionary<int, AllianceInfo> AllianceInfoMap = new Dictionary<int, AllianceInfo>();
}
