/// <summary>
/// What a defence effect does; stored as an int in the effect data.
/// </summary>
public enum DefenceEffectType
{
	StealMP,
	CounterAttack,
	IgnoreDistanceCounterAttack,
	RecoverHP,
	RecoverMP,
	ChangeConstantDamage,
	ChangePercentDamage,
	RecoverHPByDamage,
	RecoverMPByDamage,
	DamageConvertToHeal,
	ReflectDamage,
	Revive,
	Undead,
	FatalDamageRedirection,
	FatalDamageInvalid,
	AddModifier,
	AddSelfModifier,
	DoDamage,
	DoFactorDamage,
	Dodge,
	UnavoidableHit,
	ChangeDodge,
	PurgeDebuff,
	DamageLimit,
}
