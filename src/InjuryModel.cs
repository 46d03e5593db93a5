/*
 * Stores its log service and name at InitModel, then loads injury game data from GlobalManager and
 * logs an error if the data is missing.
 */
using System.Collections.Generic;
using Custom.Distribution;

/// <summary>
/// The injury rules from the game data.
/// </summary>
public class InjuryModel : ModelBase<InjuryModel>, IModel
{
	private ILogService mLogService;

	public InjuryGameData mGameData;

	void IModel.InitModel(ILogService logService)
	{
		mLogService = logService;
		mName = "Injury";
	}

	void IModel.LoadGameData()
	{
		if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.Injury, out mGameData))
		{
			mLogService.LogError(mName + "Model 游戏数据加载失败");
		}
	}
}
