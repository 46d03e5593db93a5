using System.Collections.Generic;
using System.IO;
using Custom.Distribution;

/// <summary>
/// The modifier infos (game data) and the modifiers on characters (per save, by ID).
/// </summary>
public class ModifierModel : ModelBase<ModifierModel>, IModel
{
	private ILogService mLogService;

	public ModifierGameData mGameData;

	public ModifierUserData mUserData;

	public Dictionary<string, ModifierInfo> ModifierInfoMap;

	public string InfoPath = "ModifierInfo/";

	void IModel.InitModel(ILogService logService)
	{
		mLogService = logService;
		mName = "Modifier";
		ModifierInfoMap = new Dictionary<string, ModifierInfo>();
		EventDispatcher.AddListener("Time.UpdateQuarter", OnQuarterChanged);
	}

	void IModel.LoadGameData()
	{
		if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.Modifier, out mGameData))
		{
			mLogService.LogError(mName + "Model 游戏数据加载失败");
		}
	}

	void IModel.LoadInfo()
	{
		if (!LoadInfoPack(DataType.Game, 0))
		{
			mLogService.LogError(mName + "读取游戏数据失败。");
		}
	}

	/// <summary>
	/// Adds the infos of one pack (the base game's or a mod's) with their texts; false when there is none.
	/// </summary>
	private bool LoadInfoPack(DataType type, ulong modID)
	{
		var pack = Singleton<DataManager>.Instance.Load<BuildPackData<ModifierInfo>>(InfoPath + "ModifierInfos", type, null, modID);
		if (pack == null || pack.DataMap == null)
		{
			return false;
		}
		foreach (var keyPair in pack.DataMap)
		{
			if (pack.TextMap == null || !pack.TextMap.TryGetValue(keyPair.Key, out var langData))
				langData = new LanguageData { ID = keyPair.Key };
			keyPair.Value.ModID = modID;
			keyPair.Value.SetLanguageData(langData);
			ModifierInfoMap[keyPair.Key] = keyPair.Value;
		}
		return true;
	}

	int IModel.GetModFileCount(ModInfo modInfo)
	{
		var (type, modID) = ModManager.GetDataTypeAndModID(modInfo);
		return File.Exists(Singleton<DataManager>.Instance.GetDir(InfoPath + "ModifierInfos", type, null, modID) + ".json") ? 1 : 0;
	}

	void IModel.LoadModGameData(ModInfo modInfo)
	{
		var (type, modID) = ModManager.GetDataTypeAndModID(modInfo);
		LoadInfoPack(type, modID);
	}

	void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
	{
		mUserData = LoadUserData<ModifierUserData>(path);
		if (mUserData == null)
			return;
		if (mUserData.ModifierMap == null)
			mUserData.ModifierMap = new Dictionary<int, Modifier>();
		if (mUserData.GuTimeMap == null)
			mUserData.GuTimeMap = new Dictionary<string, float>();
	}

	void IModel.UnloadUserData()
	{
		mUserData = null;
	}

	void IModel.SaveMod(ulong modID)
	{
		SaveModifierInfos(modID);
	}

	void IModel.SaveGame(string path)
	{
		SaveUserData(path, mUserData);
	}

	/// <summary>
	/// Null for an unknown or null ID.
	/// </summary>
	public ModifierInfo GetModifierInfoByID(string id)
	{
		if (id != null && ModifierInfoMap.TryGetValue(id, out var info))
			return info;
		return null;
	}

	/// <summary>
	/// The description of a state from ModifierStateInfoMap, or "" when the state has none.
	/// </summary>
	public string GetModifierStateDesc(ModifierState state)
	{
		foreach (var kv in mGameData.ModifierStateInfoMap)
		{
			if (kv.Value.Type == state)
				return Singleton<LocalizationManager>.Instance.GetText(kv.Value.Desc);
		}
		return string.Empty;
	}

	public Modifier GetModifier(int id)
	{
		return mUserData.ModifierMap.TryGetValue(id, out var modifier) ? modifier : null;
	}

	/// <summary>
	/// A new modifier with the next free ID, kept in the save.
	/// </summary>
	public Modifier CreateModifier(string infoID, int ownerID, int casterID, int startTurn, int duration, int stack)
	{
		var modifier = new Modifier
		{
			ID = ++mUserData.CurModifierID,
			InfoID = infoID,
			OwnerID = ownerID,
			CasterID = casterID,
			StartTurn = startTurn,
			Duration = duration,
			Stack = stack,
		};
		mUserData.ModifierMap[modifier.ID] = modifier;
		return modifier;
	}

	public void RemoveModifier(int id)
	{
		mUserData.ModifierMap.Remove(id);
	}

	public void SaveModifierInfo(ModifierInfo info)
	{
		SaveModifierInfos(info.ModID);
	}

	/// <summary>
	/// Writes the infos of one mod (0: the base game), with their texts, to its modifier info pack.
	/// </summary>
	private void SaveModifierInfos(ulong modID)
	{
		var pack = new BuildPackData<ModifierInfo>
		{
			DataMap = new Dictionary<string, ModifierInfo>(),
			TextMap = new Dictionary<string, LanguageData>(),
		};
		foreach (var keyPair in ModifierInfoMap)
		{
			if (keyPair.Value.ModID != modID)
				continue;
			pack.DataMap[keyPair.Key] = keyPair.Value;
			pack.TextMap[keyPair.Key] = keyPair.Value.GetLanguageData();
		}
		Singleton<DataManager>.Instance.Save(InfoPath + "ModifierInfos", pack, ModManager.GetDataTypeByModID(modID), null, modID);
	}

	public void SaveModifierInfo(string id)
	{
		SaveModifierInfo(ModifierInfoMap[id]);
	}

	/// <summary>
	/// The modifier that a fixed game event (such as "RelativeDie") puts on.
	/// </summary>
	public string GetStaticModifierID(string key)
	{
		return mGameData.StaticModifierIDMap[key];
	}

	/// <summary>
	/// Takes off the modifiers whose end time has come.
	/// </summary>
	private void OnQuarterChanged()
	{
		if (mUserData == null)
			return;
		int now = SingletonMonoBehaviour<TimeModel>.Instance.TotalMinutes;
		foreach (var modifier in new List<Modifier>(mUserData.ModifierMap.Values))
			if (modifier.EndMinute > 0 && modifier.EndMinute <= now)
				SingletonMonoBehaviour<CharacterModel>.Instance.GetChrByID(modifier.OwnerID)?.RemoveModifier(modifier.ID, true);
	}
}
