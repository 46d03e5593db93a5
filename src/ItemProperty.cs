/// <summary>
/// Item property keys, numbered 0 to 4 from Quality to WearerID.
/// </summary>
public enum ItemProperty
{
	Quality,
	Durability,
	Hardness,
	Tenacity,
	WearerID,
}
