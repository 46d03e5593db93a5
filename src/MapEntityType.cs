public enum MapEntityType
{
	Character,
	Corpse,
}
