public class KnowledgeSkillInfo
{
	public string ID;
	public string NameID;

	public string GetName()
	{
		return LocalizationManager.Instance.GetText(NameID);
	}
}
