/// <summary>
/// Two access levels; Normal is 0 and therefore the default value.
/// </summary>
public enum UIAccess
{
	Normal,
	ReadOnly,
}
