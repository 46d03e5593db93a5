/// <summary>
/// An interaction that only some map entities offer: the trigger it runs, and the triggers that
/// decide whether it can run and whether it is shown.
/// </summary>
public class SpecialInteraction
{
	public string ID;

	public string TriggerID;

	public string ConditionTrigger;

	public string ShowTrigger;
}
