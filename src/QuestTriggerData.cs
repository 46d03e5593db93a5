/// <summary>
/// A trigger named by a quest: a random quest's trigger, or a message of a quest stage.
/// </summary>
public class QuestTriggerData
{
	public string TriggerID;
}
