/// <summary>
/// Record kinds; System is the only value and equals zero.
/// </summary>
public enum RecordType
{
	System,
}
