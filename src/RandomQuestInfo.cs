using System.Collections.Generic;

public class RandomQuestInfo
{
	public string ID;

	public List<QuestTriggerData> TriggerList = new List<QuestTriggerData>();

	/// <summary>
	/// The title and description shown while the quest is traced; their tags name its character and region.
	/// </summary>
	public string TraceTitle;

	public string TraceDesc;

	public string GetTraceTitle()
	{
		return TraceTitle;
	}
}
