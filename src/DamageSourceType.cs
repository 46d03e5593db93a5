/// <summary>
/// The source of damage: Attack is 0 and Effect is 1.
/// </summary>
public enum DamageSourceType
{
	Attack,
	Effect,
}
