/// <summary>
/// A battle log line by text ID, with {0} for the entity's name and {1} for the value.
/// </summary>
public class BattleTextInfo
{
	public string TextID;

	public string GetBattleMsg(string name, int value)
	{
		return Singleton<LocalizationManager>.Instance.FormatTextID(TextID, name, value.ToString());
	}
}
