/// <summary>
/// Where a stat's factor or constant change comes from.
/// </summary>
public enum StatSource
{
}
