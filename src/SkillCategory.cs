/// <summary>
/// Equip slots: the weapon used in combat and the clothes worn in company.
/// </summary>
public enum SkillCategory
{
	Combat,
	Socal,
}
