/// <summary>
/// Injury status: Injury is 0 and Healed is 1.
/// </summary>
public enum InjuryStatus
{
	Injury,
	Healed,
}
