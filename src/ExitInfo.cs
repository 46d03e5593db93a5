/// <summary>
/// A way out of a region to a region of a map; TriggerID names the trigger run on passing.
/// </summary>
public class ExitInfo
{
	public string MapID;

	public string RegionID;

	public string TriggerID;

	/// <summary>
	/// Index into MapGameData.DirectionArray.
	/// </summary>
	public int Direction;

	/// <summary>
	/// The map (location) the exit leads to: MapID by the name the map code uses.
	/// </summary>
	[NonSerializedProperty]
	public string LocationID
	{
		get => MapID;
		set => MapID = value;
	}
}
