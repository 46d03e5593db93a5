/// <summary>
/// The kinds of martial skill (skill type IDs), from the weapon kinds to the inner kinds.
/// </summary>
public enum MartialSkillType
{
	Weapon,
	Fist,
	Sword,
	Blade,
	Spear,
	Throw,
	Inner,
	Light,
}
