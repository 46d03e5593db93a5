using System.Collections.Generic;

public class RandomQuestInfo
{
	public string ID;

	public List<QuestTriggerData> TriggerList = new List<QuestTriggerData>();
}
