/// <summary>
/// Categories of character property; None is zero and Talent is one.
/// </summary>
public enum ChrPropertyCategory
{
	None,
	Talent,
}
