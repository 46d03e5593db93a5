/// <summary>
/// Common region kinds; a field of this type defaults to zero.
/// </summary>
public enum CommonRegionType
{
}
