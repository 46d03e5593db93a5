/// <summary>
/// Text IDs the UI uses in several places.
/// </summary>
public static class ConstText
{
	/// <summary>
	/// Each value is a text ID, so renaming a constant is harmless, but changing a value points the
	/// UI at a different text.
	/// </summary>
	public const string AllText = "AllText";
	public const string You = "You";
	public const string Self = "Self";
	public const string Confirm = "Confirm";
	public const string Yes = "Yes";
	public const string No = "No";
	public const string EntityChaseRefused = "EntityChaseRefused";
	public const string EntityChasedRefuse = "EntityChasedRefuse";
	public const string EntityChaseAgreed = "EntityChaseAgreed";
	public const string EntityChasedAgree = "EntityChasedAgree";
	public const string EntityMarryAgree = "EntityMarryAgree";
	public const string EntitySeparate = "EntitySeparate";
	public const string EntityDivorce = "EntityDivorce";
	public const string Unknown = "Unknown";
	public const string UnknownPos = "UnknownPos";
	public const string BountyTraceTitle = "BountyTraceTitle";
	public const string RankDesc = "RankDesc";
	public const string NoClothText = "NoClothText";
	/// <summary>
	/// The text looked up is the value EntityEquipText; code refers to it by the constant name as
	/// written.
	/// </summary>
	public const string EntityEuqipText = "EntityEquipText";
	public const string IntereactionCostStamina = "InteractionCostStamina";
	public const string InviteText = "InviteText";
	public const string CannotInteract = "CannotInteract";
	public const string AskDesc = "AskDesc";
	public const string MartialFeatureText = "MartialFeatureText";
	public const string MoveCDText = "MoveCDText";
	/// <summary>
	/// The constant is named NoneText, but the text ID it holds is None.
	/// </summary>
	public const string NoneText = "None";
}
