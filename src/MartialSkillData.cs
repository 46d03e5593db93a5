/// <summary>
/// A martial skill as a character knows it: which skill, its level and the chokepoints passed.
/// </summary>
public class MartialSkillData
{
	public string ID;
	public int Lvl;
	public int Chokepoint;

	/// <summary>
	/// Whether the skill's moves may land critical hits (false for an unknown skill).
	/// </summary>
	public bool AllowCriticalHit()
	{
		var info = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetMartialSkillInfo(ID);
		return info != null && !info.CannotCrit;
	}

	/// <summary>
	/// A skill known at level 0 with no chokepoint passed.
	/// </summary>
	public static MartialSkillData GetDefaultData()
	{
		return new MartialSkillData();
	}
}
