/// <summary>
/// A knowledge as a character knows it: which, and its level.
/// </summary>
public class KnowledgeSkillData
{
	public string ID;
	public int Lvl;
}
