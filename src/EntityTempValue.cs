/// <summary>
/// Temporary values an entity keeps; DestructTime is the quarter at which it is destroyed.
/// </summary>
public enum EntityTempValue
{
	DestructTime,
}
