using System.Collections.Generic;

public class KnowledgeGameData : BaseGameData
{
	public Dictionary<string, KnowledgeSkillInfo> KnowledgeInfoMap;
}
