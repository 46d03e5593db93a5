/// <summary>
/// Text IDs the UI uses in several places.
/// </summary>
public static class ConstText
{
	public const string AllText = "AllText";
	public const string Unknown = "Unknown";
	public const string MartialFeatureText = "MartialFeatureText";
	public const string MoveCDText = "MoveCDText";
	public const string NoneText = "None";
	public const string Confirm = "Confirm";
	public const string Yes = "Yes";
	public const string No = "No";
}
