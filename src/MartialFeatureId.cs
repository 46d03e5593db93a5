/// <summary>
/// Features a rule names by ID.
/// </summary>
public enum MartialFeatureId
{
	None,
	Magical,
}
