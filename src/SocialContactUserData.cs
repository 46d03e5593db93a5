/*
 * Saved social state: each character's ChrSocialData by ID, wedding records and a revenge time.
 */
using System.Collections.Generic;

public class SocialContactUserData
{
	public Dictionary<int, ChrSocialData> ChrSocialMap = new Dictionary<int, ChrSocialData>();
	public Dictionary<int, bool> WeddingRecordMap;
	public int PublicRevengeTime;
}
