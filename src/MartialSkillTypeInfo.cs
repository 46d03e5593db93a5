/// <summary>
/// A kind of martial skill (fist, sword, ...): its name, whether it attacks, and its basic skill.
/// </summary>
public class MartialSkillTypeInfo
{
	public int ID;
	public string NameID;
	public bool IsAttackType;
	public string BasicSkillID;

	public MartialSkillInfo BasicSkill => SingletonMonoBehaviour<MartialSkillModel>.Instance.GetMartialSkillInfo(BasicSkillID);
	public string GetName()
	{
		return Singleton<LocalizationManager>.Instance.GetText(NameID);
	}
}
