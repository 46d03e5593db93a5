using System.Collections.Generic;

/// <summary>
/// Random quest infos from data/RandomQuest.
/// </summary>
public class RandomQuestModel : ModelBase<RandomQuestModel>, IModel
{
	private const string QuestInfoPath = "RandomQuest/RandomQuests";

	public Dictionary<string, RandomQuestInfo> mQuestInfoMap = new Dictionary<string, RandomQuestInfo>();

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
}
