using System.Collections.Generic;

public class ItemGameData : BaseGameData
{
	/// <summary>
	/// The chance weight of each quality (index: quality) when one is drawn.
	/// </summary>
	public List<int> QualityWeights = new List<int>();
}
