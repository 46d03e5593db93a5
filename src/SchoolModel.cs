/// <summary>
/// The player's school; its game data from data/GameData/School.json.
/// </summary>
public class SchoolModel : ModelBase<SchoolModel>, IModel
{
	public SchoolGameData mGameData = new SchoolGameData();

	void IModel.InitModel(ILogService logService)
	{
		mName = "School";
	}

	void IModel.LoadGameData()
	{
		if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.School, out mGameData))
			mGameData = new SchoolGameData();
	}

	public void SaveByEditor()
	{
		SingletonMonoBehaviour<GlobalManager>.Instance.SaveGameData(GameDataType.School);
	}

	public SchoolUserData mUserData;

	void IModel.LoadUserData(string path, System.Collections.Generic.List<ulong> srcModList, System.Collections.Generic.List<ulong> newModList)
	{
		mUserData = LoadUserData<SchoolUserData>(path);
	}

	void IModel.UnloadUserData()
	{
		mUserData = null;
	}

	void IModel.SaveGame(string path)
	{
		SaveUserData(path, mUserData);
	}

	/// <summary>
	/// Loses the share pct of the prestige, at least amount, down to 0; the record tells of it.
	/// </summary>
	public void LostPrestigeByPercentage(float pct, int amount, MsgShowType showType, int chrID)
	{
		int lost = UnityEngine.Mathf.Min(mUserData.Prestige, UnityEngine.Mathf.Max(amount, UnityEngine.Mathf.CeilToInt(mUserData.Prestige * pct)));
		mUserData.Prestige -= lost;
		SingletonMonoBehaviour<RecordModel>.Instance.AddRecord(CustomColor.Normal, LocalizationManager.Instance.FormatTextID("LostPrestige", lost));
	}

	/// <summary>
	/// A disciple's duty, kept from the first time it is asked for; null for one not in the school.
	/// </summary>
	public WorkData GetWorkData(int chrID)
	{
		var chr = SingletonMonoBehaviour<CharacterModel>.Instance.GetChrByID(chrID);
		if (chr == null || !chr.IsJoinedSchool())
			return null;
		if (!mUserData.WorkDataMap.TryGetValue(chrID, out var workData))
			mUserData.WorkDataMap[chrID] = workData = new WorkData();
		return workData;
	}
}
