/// <summary>
/// A character's temperament, 0 to 4.
/// </summary>
public enum ChrNature
{
	Frank,
	Gentle,
	Sinister,
	Cruel,
	Cunning,
}
