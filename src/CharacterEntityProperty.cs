/// <summary>
/// Character entity restrictions, with the same member names and order as EntityProperty, so
/// matching members have equal values.
/// </summary>
public enum CharacterEntityProperty
{
	Moveable,
	NoAcceptItem,
	NoActiveAttack,
	NoContact,
	NoAttack,
	NoCompete,
	NoFaint,
	NoStealing,
	NoKidnap,
	NoAwake,
}
