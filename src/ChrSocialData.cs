/*
 * Keeps one character's social state within fixed rules. Impression is clamped to ±100000 and
 * hatred to 0..100. The lover and mate lists stay null until the first add and never hold
 * duplicates. Reading an unknown relation or time gives 0 and stores nothing. Writes go through
 * GetRelation, which creates the entry on demand. Hatred edits, new records and notified removals
 * are announced through EventDispatcher.
 */
using System.Collections.Generic;

/// <summary>
/// One character's social state: relations (impression and hatred per character), lovers, mates,
/// timestamps and the record of what happened to it.
/// </summary>
public class ChrSocialData
{
	public const int MaxImpression = 100000;
	public const int MaxHatred = 100;

	public int ChrID;
	public Dictionary<int, ChrRelation> RelationMap = new Dictionary<int, ChrRelation>();
	public List<int> LoverList;
	public List<int> MateList;
	public int MateWithWitness = -1;
	public List<ChrRelation> DeceasedRelatives;
	public Dictionary<SocialTimeEnum, int> TimeMap = new Dictionary<SocialTimeEnum, int>();
	public List<SocialRecord> Records = new List<SocialRecord>();

	/// <summary>
	/// A null list counts as zero.
	/// </summary>
	public int LoversCount => LoverList == null ? 0 : LoverList.Count;

	public bool HasMate()
	{
		return MateList != null && MateList.Count > 0;
	}

	public bool IsMate(int chrID)
	{
		return MateList != null && MateList.Contains(chrID);
	}

	public bool IsLover(int chrID)
	{
		return LoverList != null && LoverList.Contains(chrID);
	}

	public void AddLover(Character chr)
	{
		LoverList = Add(LoverList, chr.ID);
	}

	public void AddMate(Character chr)
	{
		MateList = Add(MateList, chr.ID);
	}

	/// <summary>
	/// Callers must store the returned list, because a null input is replaced by a new one.
	/// </summary>
	private static List<int> Add(List<int> list, int id)
	{
		list = list ?? new List<int>();
		if (!list.Contains(id))
			list.Add(id);
		return list;
	}

	/// <summary>
	/// With notify, the change is broadcast as "Character.RelationChanged".
	/// </summary>
	public void RemoveLover(int chrID, bool notify)
	{
		// Nothing fires unless the ID was actually in the list; when the list is null, the check
		// stops before Remove.
		if (LoverList != null && LoverList.Remove(chrID) && notify)
			EventDispatcher.Broadcast("Character.RelationChanged", ChrID);
	}

	public void RemoveMate(int chrID, bool notify)
	{
		if (MateList != null && MateList.Remove(chrID) && notify)
			EventDispatcher.Broadcast("Character.RelationChanged", ChrID);
	}

	/// <summary>
	/// Drops the mates whose character no longer exists.
	/// </summary>
	public void ValidMateList()
	{
		MateList?.RemoveAll(id => SingletonMonoBehaviour<CharacterModel>.Instance.GetChrByID(id) == null);
	}

	public void SetTime(SocialTimeEnum type, int minutes)
	{
		TimeMap[type] = minutes;
	}

	public int GetTime(SocialTimeEnum type)
	{
		TimeMap.TryGetValue(type, out int minutes);
		return minutes;
	}

	private ChrRelation GetRelation(int target)
	{
		// An unknown target gets a fresh relation stored in the map, so setters always have an
		// entry to write into; Nums[0] is impression and Nums[1] is hatred.
		if (!RelationMap.TryGetValue(target, out var relation))
			RelationMap[target] = relation = new ChrRelation();
		return relation;
	}

	public int GetImpression(int target)
	{
		return RelationMap.TryGetValue(target, out var relation) ? relation.Nums[0] : 0;
	}

	/// <summary>
	/// Kept within -MaxImpression..MaxImpression.
	/// </summary>
	public void SetImpression(int target, int value)
	{
		// For example, 150000 is stored as 100000 and -150000 as -100000.
		GetRelation(target).Nums[0] = UnityEngine.Mathf.Clamp(value, -MaxImpression, MaxImpression);
	}

	public void ChangeImpression(int target, int delta)
	{
		SetImpression(target, GetImpression(target) + delta);
	}

	public int GetHatred(int target)
	{
		return RelationMap.TryGetValue(target, out var relation) ? relation.Nums[1] : 0;
	}

	public void SetHatred(int target, int value)
	{
		// Broadcasts on every call, even when the clamped value is unchanged.
		GetRelation(target).Nums[1] = UnityEngine.Mathf.Clamp(value, 0, MaxHatred);
		EventDispatcher.Broadcast("EntityDetail.UpdateHatred");
	}

	/// <summary>
	/// The target's relatives get delta times relativeFactor as well.
	/// </summary>
	public void ChangeHatred(int target, int delta, float relativeFactor)
	{
		SetHatred(target, GetHatred(target) + delta);
		if (relativeFactor == 0)
			return;
		var model = SingletonMonoBehaviour<SocialContactModel>.Instance;
		// Relatives come from the target's own social data, skipping this character; for example,
		// delta 3 with factor 0.5 adds (int)1.5, which is 1, to each relative.
		foreach (var kv in model.GetSocialData(target).RelationMap)
			if (kv.Key != ChrID && kv.Value.IsRelative())
				SetHatred(kv.Key, GetHatred(kv.Key) + (int)(delta * relativeFactor));
	}

	public void AddRecord(string text, bool isTextID)
	{
		AddRecord(new SocialRecord { Text = text, IsTextID = isTextID });
	}

	/// <summary>
	/// A record of a text ID with its arguments, kept joined by '|'.
	/// </summary>
	public void AddRecord(string textID, params string[] args)
	{
		// For example, args "a" and "b" give "a|b", and no args give an empty string.
		AddRecord(new SocialRecord { Text = textID, IsTextID = true, Args = string.Join("|", args) });
	}

	private void AddRecord(SocialRecord record)
	{
		// The time is always set here from the game clock, overwriting any value the record
		// already carried.
		record.Time = SingletonMonoBehaviour<TimeModel>.Instance.TotalMinutes;
		Records.Add(record);
		EventDispatcher.Broadcast("Character.AddContactRecord", ChrID, record);
	}
}
