/// <summary>
/// A character's level in one knowledge.
/// </summary>
public class KnowledgeSkillData
{
	public string ID;
	public int Lvl;
}
