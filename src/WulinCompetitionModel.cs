using System.Collections.Generic;

/// <summary>
/// The martial contest: the characters taking part in it now.
/// </summary>
public class WulinCompetitionModel : SingletonMonoBehaviour<WulinCompetitionModel>
{
	public readonly List<int> CompetitorIDList = new List<int>();

	public bool IsCompetitor(Character chr)
	{
		return CompetitorIDList.Contains(chr.ID);
	}
}
