/// <summary>
/// The property factors of a technique in the order the technique sheet lists them; the names are
/// the keys of MartialSkillInfo.Properties.
/// </summary>
public enum MartialPropertySortID
{
	DefFactor,
	ForceDefFactor,
	HPFactor,
	MPFactor,
	AtkFactor,
	ForceAtkFactor,
	HitChanceFactor,
	PoZhaoFactor,
	ForcePenetrationFactor,
	DodgeFactor,
	ParryFactor,
	ForceResistanceFactor,
	Max,
}
