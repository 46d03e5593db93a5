/// <summary>
/// Map action kinds; a field of this type defaults to zero.
/// </summary>
public enum MapActionType
{
}
