/// <summary>
/// Special is real damage; RedirectionDamage is damage passed on to a teammate.
/// </summary>
public enum BattleDamageType
{
	Normal,
	Special,
	RedirectionDamage,
}
