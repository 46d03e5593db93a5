/*
 * Game data that maps each BattleTextType to its BattleTextInfo; the map stays null until it is
 * assigned.
 */
using System.Collections.Generic;

public class BattleGameData : BaseGameData
{
	public Dictionary<BattleTextType, BattleTextInfo> BattleTextInfoMap;
}
