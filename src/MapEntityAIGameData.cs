public class MapEntityAIGameData : BaseGameData
{
	/// <summary>
	/// Minutes until a character sets out travelling again.
	/// </summary>
	public RandomInt TravelInterval = new RandomInt();
	public string RevengeBattleID;
	public string RevengeKillerBattleID;
}
