using System.Collections.Generic;

/// <summary>
/// The school's training room and the technique summaries (心得) kept in it.
/// </summary>
public class TrainingRoomModel : ModelBase<TrainingRoomModel>
{
	public HashSet<string> SummaryMartialSet = new HashSet<string>();

	public bool ContainsSummary(string martialID)
	{
		return SummaryMartialSet.Contains(martialID);
	}
}
