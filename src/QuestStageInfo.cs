using System.Collections.Generic;

public class QuestStageInfo
{
	public List<QuestTriggerData> MessageList;
}
