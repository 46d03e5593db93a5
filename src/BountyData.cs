/// <summary>
/// A bounty on a character: the target's name, the reward and where the target was last seen.
/// </summary>
public class BountyData
{
	public string TargetName;

	public int Reward;

	public string LastSeen;

	public string GetDesc()
	{
		return Singleton<LocalizationManager>.Instance.FormatTextID("BountyDesc", LastSeen, Reward);
	}
}
