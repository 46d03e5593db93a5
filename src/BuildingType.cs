/// <summary>
/// Building kinds; a field of this type defaults to zero.
/// </summary>
public enum BuildingType
{
}
