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
}
