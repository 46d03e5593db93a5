/// <summary>
/// IDs of texts the UI uses in many places.
/// </summary>
public static class ConstText
{
	public const string Unknown = "Unknown";
	public const string MartialFeatureText = "MartialFeatureText";
	public const string MoveCDText = "MoveCDText";
	public const string NoneText = "None";
}
