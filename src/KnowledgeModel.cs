/// <summary>
/// The knowledges (medicine, smithing, ...); game data from data/GameData/Knowledge.json.
/// </summary>
public class KnowledgeModel : ModelBase<KnowledgeModel>, IModel
{
	public KnowledgeGameData mGameData = new KnowledgeGameData();

	void IModel.InitModel(ILogService logService)
	{
		mName = "Knowledge";
	}

	void IModel.LoadGameData()
	{
		if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.Knowledge, out mGameData))
			mGameData = new KnowledgeGameData();
	}

	public KnowledgeSkillInfo GetKnowledgeInfoByID(string id)
	{
		return id != null && mGameData.KnowledgeInfoMap.TryGetValue(id, out var info) ? info : null;
	}
}
