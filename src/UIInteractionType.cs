/// <summary>
/// Five interaction kinds valued 0 to 4; Quest is 0 and therefore the default.
/// </summary>
public enum UIInteractionType
{
	Quest,
	General,
	Special,
	Inquiry,
	Custom,
}
