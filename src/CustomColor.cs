/// <summary>
/// Named UI colors; Normal is zero and therefore the default.
/// </summary>
public enum CustomColor
{
	Normal,
	Cyan,
	Teal,
}
