/// <summary>
/// Small map modes; Show is the only value and equals zero.
/// </summary>
public enum SmallMapMode
{
	Show,
}
