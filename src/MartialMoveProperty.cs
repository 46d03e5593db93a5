/// <summary>
/// The numbers of a move: range, costs, cooldown and the area it hits.
/// </summary>
public enum MartialMoveProperty
{
	MinDistance,
	MaxDistance,
	MPCost,
	SPCost,
	CDTime,
	Area,
}
