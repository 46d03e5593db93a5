/// <summary>
/// The map game data: HiddenMapID is the map whose whereabouts are not shown.
/// </summary>
public class MapGameData : BaseGameData
{
	public string HiddenMapID;
}
