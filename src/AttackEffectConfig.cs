/// <summary>
/// Per effect type rules of attack effects: the value range, how the value is shown, and what the
/// effect needs to fire.
/// </summary>
public class AttackEffectConfig
{
	public bool IsFactorValue;
	public bool IsDamageActionRequired;
	public bool RequireTarget;
	public float MinFloat;
	public float MaxFloat;
	public int MinInt;
	public int MaxInt;
	public AttackEffectTriggerTypeFlag RequireAttackTriggerType;
}
