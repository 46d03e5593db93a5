using System.Collections.Generic;

public class KnowledgeGameData : BaseGameData
{
	public Dictionary<string, KnowledgeSkillInfo> KnowledgeInfoMap;

	/// <summary>
	/// The knowledges a school teaches, in the order they are shown.
	/// </summary>
	public List<string> SchoolKnowledgeIDList = new List<string>();
}
