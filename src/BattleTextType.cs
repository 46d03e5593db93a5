/// <summary>
/// Keys for battle texts, used to look up BattleTextInfo in BattleGameData.
/// </summary>
public enum BattleTextType
{
	InvalidFatalDmg,
}
