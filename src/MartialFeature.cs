using System.Collections.Generic;

/// <summary>
/// A technique's feature (刚, 柔, ...): its name, the features it counters and is countered by, and
/// its damage factor against each feature.
/// </summary>
public class MartialFeature
{
	public int ID;
	public string NameID;
	public int CounterFeature;
	public int BeCounterFeature;
	public Dictionary<int, float> DamageFactorMap = new Dictionary<int, float>();
}
