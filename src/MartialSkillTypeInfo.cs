/// <summary>
/// A kind of martial skill (fist, sword, ...): whether it attacks, and its basic skill.
/// </summary>
public class MartialSkillTypeInfo
{
	public int ID;
	public bool IsAttackType;
	public string BasicSkillID;

	public MartialSkillInfo BasicSkill => SingletonMonoBehaviour<MartialSkillModel>.Instance.GetMartialSkillInfo(BasicSkillID);
}
