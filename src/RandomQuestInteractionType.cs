/// <summary>
/// Random quest interaction kinds; Dialog is the only value and equals zero.
/// </summary>
public enum RandomQuestInteractionType
{
	Dialog,
}
