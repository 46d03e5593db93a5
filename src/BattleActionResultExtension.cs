public static class BattleActionResultExtension
{
	/// <summary>
	/// True when every bit of flag is set in result.
	/// </summary>
	public static bool CheckFlag(this BattleActionResult result, BattleActionResult flag)
	{
		return (result & flag) == flag;
	}
}
