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

	void IModel.LoadInfo()
	{
	}

	void IModel.AfterLoadGameData()
	{
	}

	/// <summary>
	/// Mods bring no injury files.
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
