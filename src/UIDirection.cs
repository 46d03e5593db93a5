/// <summary>
/// Where a popup opens from its anchor point.
/// </summary>
public enum UIDirection
{
	TopLeft,
}
