/// <summary>
/// How an effect's cooldown is counted: not at all, or in battle rounds.
/// </summary>
public enum EffectCooldownType
{
	None,
	Round,
}
