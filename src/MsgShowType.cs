/// <summary>
/// Where a change is told: the record only, or everywhere.
/// </summary>
public enum MsgShowType
{
	Record,
	All,
}
