/// <summary>
/// Text IDs the UI uses in several places.
/// </summary>
public static class ConstText
{
	public const string AllText = "AllText";
}
