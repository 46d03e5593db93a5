/// <summary>
/// A knowledge (学识) in the game data.
/// </summary>
public class KnowledgeSkillInfo
{
	public string ID;
	public string NameID;

	public string GetName()
	{
		return Singleton<LocalizationManager>.Instance.GetText(NameID);
	}
}
