using System.Collections.Generic;

public class QuestStageInfo
{
	public List<QuestTriggerData> MessageList;

	/// <summary>
	/// The entity the stage is taken up at, the trigger that must pass for it to be offered, and
	/// the trigger that taking it up runs.
	/// </summary>
	public string EntityID;

	public string ConditionTrigger;

	public string TriggerID;
}
