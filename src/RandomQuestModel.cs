using System.Collections.Generic;

/// <summary>
/// Random quest infos from data/RandomQuest.
/// </summary>
public class RandomQuestModel : ModelBase<RandomQuestModel>, IModel
{
	private const string QuestInfoPath = "RandomQuest/RandomQuests";

	public Dictionary<string, RandomQuestInfo> mQuestInfoMap = new Dictionary<string, RandomQuestInfo>();

	/// <summary>
	/// Per save: the running random quests by ID.
	/// </summary>
	public Dictionary<int, RandomQuestData> mQuestDataMap;

	void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
	{
		mQuestDataMap = LoadUserData<Dictionary<int, RandomQuestData>>(path);
	}

	void IModel.SaveGame(string path)
	{
		SaveUserData(path, mQuestDataMap);
	}

	void IModel.InitModel(ILogService logService)
	{
		mName = "RandomQuest";
	}

	void IModel.LoadInfo()
	{
		mQuestInfoMap = Singleton<DataManager>.Instance.Load<Dictionary<string, RandomQuestInfo>>(QuestInfoPath, DataType.Game) ?? mQuestInfoMap;
	}

	public void SaveQuestInfo(string id)
	{
		if (mQuestInfoMap.ContainsKey(id))
			Singleton<DataManager>.Instance.Save(QuestInfoPath, mQuestInfoMap, DataType.Game);
	}

	/// <summary>
	/// A dialog of a random quest was answered: the dialog ID is the quest's ID, and the button
	/// runs the quest's trigger at its index. False when there is none.
	/// </summary>
	public bool TryInteraction(RandomQuestInteractionType type, MapEntityData target, string dialogID, int btnID)
	{
		if (dialogID == null || !mQuestInfoMap.TryGetValue(dialogID, out var info) || btnID < 0 || btnID >= info.TriggerList.Count)
			return false;
		var context = SingletonMonoBehaviour<ContextModel>.Instance.GetContext();
		context.SetIntArg(ContextArgType.ClickedButtonID, btnID);
		bool ran = SingletonMonoBehaviour<TriggerModel>.Instance.ExecuteIgnoreEvent(info.TriggerList[btnID].TriggerID, false, context);
		SingletonMonoBehaviour<ContextModel>.Instance.Recycle(context);
		return ran;
	}

	public RandomQuestData GetQuestData(int id)
	{
		mQuestDataMap.TryGetValue(id, out var data);
		return data;
	}

	public RandomQuestInfo GetQuestInfo(string infoID)
	{
		mQuestInfoMap.TryGetValue(infoID, out var info);
		return info;
	}

	public string GetTraceDesc(RandomQuestData data)
	{
		return Custom.Util.MatchAndFormatRandomQuestText(GetQuestInfo(data.InfoID).TraceDesc, data);
	}
}
