using System.Collections.Generic;
using Custom.Distribution;

/// <summary>
/// The battle texts from the game data.
/// </summary>
public class BattleModel : ModelBase<BattleModel>, IModel
{
	private ILogService mLogService;

	public BattleGameData mGameData;

	void IModel.InitModel(ILogService logService)
	{
		mLogService = logService;
		mName = "Battle";
	}

	void IModel.LoadGameData()
	{
		if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.Battle, out mGameData))
		{
			mLogService.LogError(mName + "Model 游戏数据加载失败");
		}
	}

	public BattleTextInfo GetBattleTextInfo(BattleTextType type)
	{
		return mGameData.BattleTextInfoMap[type];
	}

	void IModel.LoadInfo()
	{
	}

	void IModel.AfterLoadGameData()
	{
	}

	/// <summary>
	/// Mods bring no battle files.
	/// </summary>
	int IModel.GetModFileCount(ModInfo modInfo)
	{
		return 0;
	}

	void IModel.LoadModGameData(ModInfo modInfo)
	{
	}

	void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
	{
	}

	void IModel.UnloadUserData()
	{
	}

	void IModel.AfterLoadUserData()
	{
	}

	void IModel.SaveMod(ulong modID)
	{
	}

	void IModel.SaveGame(string path)
	{
	}
}
