/// <summary>
/// The damage an entity is taking right now; defence effects may change Damage before it lands.
/// </summary>
public class ReceivedDamageData
{
	public int Damage { get; set; }
	public BattleDamageType DamageType;
	public string InjuryID;
}
