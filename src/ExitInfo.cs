/// <summary>
/// A way out of a region to a region of a map; TriggerID names the trigger run on passing.
/// </summary>
public class ExitInfo
{
	public string LocationID;

	public string RegionID;

	public string TriggerID;

	/// <summary>
	/// Index into MapGameData.DirectionArray.
	/// </summary>
	public int Direction;

	public ExitType Type;

	/// <summary>
	/// The map flag that Type depends on.
	/// </summary>
	public string Flag;
}
