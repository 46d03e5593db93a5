/// <summary>
/// Entity event kinds; a field of this type defaults to zero.
/// </summary>
public enum EntityEvent
{
}
