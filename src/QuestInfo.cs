using System.Collections.Generic;

public class QuestInfo
{
	public string ID;

	public Dictionary<int, QuestStageInfo> QuestStageMap;
}
