using System.Collections.Generic;

/// <summary>
/// Quest infos from data/QuestInfo.
/// </summary>
public class QuestModel : ModelBase<QuestModel>, IModel
{
	private const string QuestInfoPath = "QuestInfo/QuestInfos";

	public Dictionary<string, QuestInfo> mQuestInfoMap = new Dictionary<string, QuestInfo>();

	void IModel.InitModel(ILogService logService)
	{
		mName = "Quest";
	}

	void IModel.LoadInfo()
	{
		mQuestInfoMap = Singleton<DataManager>.Instance.Load<Dictionary<string, QuestInfo>>(QuestInfoPath, DataType.Game) ?? mQuestInfoMap;
	}

	public void SaveQuestInfo(string id)
	{
		if (mQuestInfoMap.ContainsKey(id))
			Singleton<DataManager>.Instance.Save(QuestInfoPath, mQuestInfoMap, DataType.Game);
	}

	/// <summary>
	/// Per save: the stage each started quest is at.
	/// </summary>
	public Dictionary<string, int> mQuestStageMap;

	void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
	{
		mQuestStageMap = LoadUserData<Dictionary<string, int>>(path);
	}

	void IModel.UnloadUserData()
	{
		mQuestStageMap = null;
	}

	void IModel.SaveGame(string path)
	{
		SaveUserData(path, mQuestStageMap);
	}

	/// <summary>
	/// The known quest is now at that stage; the entity detail shows the interactions it brings.
	/// </summary>
	public void SetQuestStage(string questID, int stage)
	{
		if (mQuestInfoMap.ContainsKey(questID))
		{
			mQuestStageMap[questID] = stage;
			EventDispatcher.Broadcast("EntityDetail.UpdateInteractions");
		}
	}

	public QuestInfo GetQuestInfo(string questID)
	{
		mQuestInfoMap.TryGetValue(questID, out var info);
		return info;
	}

	/// <summary>
	/// The progress of a started quest, or null.
	/// </summary>
	public QuestData GetQuestData(string questID)
	{
		if (mQuestStageMap.TryGetValue(questID, out int stage))
			return new QuestData { ID = questID, Stage = stage };
		return null;
	}

	/// <summary>
	/// The started quests whose stage is taken up at the entity, as (quest ID, stage).
	/// </summary>
	public void GetEntityQuestList(string entityID, List<KeyValuePair<string, int>> list)
	{
		foreach (var kv in mQuestStageMap)
			if (GetQuestInfo(kv.Key)?.GetStage(kv.Value)?.EntityID == entityID)
				list.Add(kv);
	}
}
