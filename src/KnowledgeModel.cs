using System.Collections.Generic;
using Custom.Distribution;

/// <summary>
/// The knowledges (学识) from the game data.
/// </summary>
public class KnowledgeModel : ModelBase<KnowledgeModel>, IModel
{
	private ILogService mLogService;

	public KnowledgeGameData mGameData;

	void IModel.InitModel(ILogService logService)
	{
		mLogService = logService;
		mName = "Knowledge";
	}

	void IModel.LoadGameData()
	{
		if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.Knowledge, out mGameData))
		{
			mLogService.LogError(mName + "Model 游戏数据加载失败");
		}
	}

	/// <summary>
	/// Null for an unknown ID.
	/// </summary>
	public KnowledgeSkillInfo GetKnowledgeInfoByID(string id)
	{
		if (id != null && mGameData?.KnowledgeInfoMap != null && mGameData.KnowledgeInfoMap.TryGetValue(id, out var info))
			return info;
		return null;
	}
}
