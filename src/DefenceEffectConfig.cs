/// <summary>
/// Per effect type rules of defence effects: the value range and how the value is shown.
/// </summary>
public class DefenceEffectConfig
{
	public bool IsFactorValue;
	public float MinFloat;
	public float MaxFloat;
	public int MinInt;
	public int MaxInt;
}
