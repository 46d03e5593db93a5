/// <summary>
/// An event of the school: the trigger it runs.
/// </summary>
public class SchoolEvent
{
	public string TriggerID;
}
