/// <summary>
/// Text IDs of fixed texts.
/// </summary>
public static class ConstText
{
	public const string Confirm = "Confirm";
	public const string Yes = "Yes";
	public const string No = "No";
}
