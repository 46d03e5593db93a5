using System.Collections.Generic;
using System.IO;
using Custom.Distribution;

/// <summary>
/// The martial skills and their rules (game data), and the effect configs of battle effects.
/// </summary>
public class MartialSkillModel : ModelBase<MartialSkillModel>, IModel
{
	/// <summary>
	/// The next UniqueID of an attack or defence effect; each effect takes one when made.
	/// </summary>
	public static int NextEffectID;

	private ILogService mLogService;

	public MartialSkillGameData mGameData;

	public string InfoPath = "Martial/";

	private Dictionary<string, MartialSkillInfo> mMartialInfoMap;

	private Dictionary<string, LanguageData> mMartialTextMap;

	/// <summary>
	/// The techniques the player has collected (收藏).
	/// </summary>
	public HashSet<string> CollectedMartialSet = new HashSet<string>();

	void IModel.InitModel(ILogService logService)
	{
		mLogService = logService;
		mName = "MartialSkill";
		mMartialInfoMap = new Dictionary<string, MartialSkillInfo>();
		mMartialTextMap = new Dictionary<string, LanguageData>();
	}

	void IModel.LoadGameData()
	{
		if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.MartialSkill, out mGameData))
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
	/// Adds the skills of one pack (the base game's or a mod's); false when there is none.
	/// </summary>
	private bool LoadInfoPack(DataType type, ulong modID)
	{
		var pack = Singleton<DataManager>.Instance.Load<BuildPackData<MartialSkillInfo>>(InfoPath + "Martials", type, null, modID);
		if (pack == null || pack.DataMap == null)
		{
			return false;
		}
		foreach (var keyPair in pack.DataMap)
		{
			keyPair.Value.ModID = modID;
			mMartialInfoMap[keyPair.Key] = keyPair.Value;
			if (pack.TextMap != null && pack.TextMap.TryGetValue(keyPair.Key, out var langData))
				mMartialTextMap[keyPair.Key] = langData;
		}
		return true;
	}

	int IModel.GetModFileCount(ModInfo modInfo)
	{
		var (type, modID) = ModManager.GetDataTypeAndModID(modInfo);
		return File.Exists(Singleton<DataManager>.Instance.GetDir(InfoPath + "Martials", type, null, modID) + ".json") ? 1 : 0;
	}

	void IModel.LoadModGameData(ModInfo modInfo)
	{
		var (type, modID) = ModManager.GetDataTypeAndModID(modInfo);
		LoadInfoPack(type, modID);
	}

	void IModel.SaveMod(ulong modID)
	{
		SaveAllMartialInfos(modID);
	}

	public Dictionary<string, MartialSkillInfo> GetAllMartialSkillInfos()
	{
		return mMartialInfoMap;
	}

	/// <summary>
	/// Null for an unknown or null ID.
	/// </summary>
	public MartialSkillInfo GetMartialSkillInfo(string id)
	{
		if (id != null && mMartialInfoMap.TryGetValue(id, out var info))
			return info;
		return null;
	}

	public MartialSkillTypeInfo GetSkillTypeInfo(int skillType)
	{
		return mGameData.SkillTypeInfoMap[skillType];
	}

	public AttackEffectConfig GetEffectConfig(AttackEffectType effectType)
	{
		return mGameData.AttackEffectConfigMap[effectType];
	}

	public DefenceEffectConfig GetEffectConfig(DefenceEffectType effectType)
	{
		return mGameData.DefenceEffectConfigMap[effectType];
	}

	/// <summary>
	/// Moves up to count buffs from target to self, each with its stacks and duration.
	/// </summary>
	public void StealBuff(BattleEntity self, BattleEntity target, int count, BattleActionResultData resultData)
	{
		using (ListPool<Modifier>.Block(out var buffs))
		{
			target.Chr.GetModifiers(true, buffs);
			for (int i = 0; i < buffs.Count && i < count; ++i)
			{
				target.Chr.RemoveModifier(buffs[i].ID, false);
				self.Chr.AddModifier(self.Chr.ID, buffs[i].InfoID, self.CurrentTurn, buffs[i].Duration, buffs[i].Stack);
			}
			target.Chr.UpdateModifierProperties(ModifierRefreshType.None);
		}
	}

	public void SaveMartialInfo(MartialSkillInfo info)
	{
		SaveAllMartialInfos(info.ModID);
	}

	/// <summary>
	/// Writes the skills of one mod (0: the base game), with their texts, to its martial pack.
	/// </summary>
	public void SaveAllMartialInfos(ulong modID)
	{
		var pack = new BuildPackData<MartialSkillInfo>
		{
			DataMap = new Dictionary<string, MartialSkillInfo>(),
			TextMap = new Dictionary<string, LanguageData>(),
		};
		foreach (var keyPair in mMartialInfoMap)
		{
			if (keyPair.Value.ModID != modID)
				continue;
			pack.DataMap[keyPair.Key] = keyPair.Value;
			if (mMartialTextMap.TryGetValue(keyPair.Key, out var langData))
				pack.TextMap[keyPair.Key] = langData;
		}
		Singleton<DataManager>.Instance.Save(InfoPath + "Martials", pack, ModManager.GetDataTypeByModID(modID), null, modID);
	}

	/// <summary>
	/// The texts of a technique, made empty on first use.
	/// </summary>
	public LanguageData GetMartialLanguageData(string id)
	{
		if (!mMartialTextMap.TryGetValue(id, out var langData))
			mMartialTextMap[id] = langData = new LanguageData { ID = id };
		return langData;
	}

	public bool HasCollectMartial(string id)
	{
		return CollectedMartialSet.Contains(id);
	}

	/// <summary>
	/// Whether the technique is the basic skill of a skill type.
	/// </summary>
	public bool IsBasicSkill(string id)
	{
		foreach (var typeInfo in mGameData.SkillTypeInfoMap.Values)
			if (typeInfo.BasicSkillID == id)
				return true;
		return false;
	}

	/// <summary>
	/// The name of a property factor; its text ID is the factor's name.
	/// </summary>
	public string GetMartialPropertyName(string key)
	{
		return Singleton<LocalizationManager>.Instance.GetText(key);
	}

	/// <summary>
	/// The name of a rank, from the rank names of the game data; "" past the last.
	/// </summary>
	public string GetSkillRankName(int rank)
	{
		var names = mGameData.RankNameList;
		return rank >= 0 && rank < names.Count ? Singleton<LocalizationManager>.Instance.GetText(names[rank]) : string.Empty;
	}
}
