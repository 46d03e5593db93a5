/// <summary>
/// An injury a character has, by the ID of its kind.
/// </summary>
public class InjuryData
{
	public string InfoID;

	public InjuryStatus Status;
}
