/*
 * Social contact tuning loaded as game data: relation filters, wedding info, relation name tables,
 * impression and hatred names, and the minimums, factors and rates used when deciding chase and
 * marriage replies.
 */
using System.Collections.Generic;

public class SocialContactGameData : BaseGameData
{
	/// <summary>
	/// A regular expression over relation chains and the relation code it stands for.
	/// </summary>
	public class RelationFilter
	{
		public string exp;
		public string str;
	}

	public List<RelationFilter> Filters = new List<RelationFilter>();
	public Dictionary<string, WeddingInfo> WeddingInfoMap = new Dictionary<string, WeddingInfo>();
	public Dictionary<string, List<string>> RelationNameMap = new Dictionary<string, List<string>>();
	public Dictionary<string, List<string>> ReverseMap = new Dictionary<string, List<string>>();
	public List<string> ImpressionNames = new List<string>();
	public List<string> HatredNames = new List<string>();
	public int ChaseAgreeImpressionMin;
	public float ChaseAgreeImpressionFactor;
	public float ChaseAgreeImpressionBaseRate;
	public int MarryAgreeImpressionMin;
	public int FriendImpression;
}
