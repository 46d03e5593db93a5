/// <summary>
/// An effect a move plays when performed, with the trigger that runs it.
/// </summary>
public class PerformEffect
{
	public string TriggerID;
}
