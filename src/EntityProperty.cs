/// <summary>
/// Property keys held in CharacterEntity's PropertySet; Moveable is zero.
/// </summary>
public enum EntityProperty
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
