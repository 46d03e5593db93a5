using System.Collections.Generic;

/// <summary>
/// How a character stands to another: the relation codes (relatives), and Nums = [impression, hatred].
/// </summary>
public class ChrRelation
{
	public List<string> RelationList;
	public int[] Nums = new int[2];
	/// <summary>
	/// The other character's name, kept once it has died.
	/// </summary>
	public string Name;

	public bool IsRelative()
	{
		return RelationList != null && RelationList.Count > 0;
	}

	/// <summary>
	/// A friend is someone whose impression reaches SocialContactGameData.FriendImpression.
	/// </summary>
	public bool IsFriend()
	{
		return Nums[0] >= SingletonMonoBehaviour<SocialContactModel>.Instance.mGameData.FriendImpression;
	}
}
