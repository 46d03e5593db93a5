/// <summary>
/// Entity states; Normal is zero and therefore the default.
/// </summary>
public enum EntityState
{
	Normal,
	TiedUp,
}
