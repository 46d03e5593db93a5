/// <summary>
/// A kind of character background: the family one comes from, and one's experience.
/// </summary>
public enum ChrSettingType
{
	Family,
	Experience,
}
