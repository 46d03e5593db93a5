/// <summary>
/// Battle outcome values; a field of this type defaults to zero.
/// </summary>
public enum BattleResult
{
}
