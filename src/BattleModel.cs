using System.Collections.Generic;
using Custom.Distribution;

/// <summary>
/// The battle texts from the game data, and the terrain effect templates with their texts.
/// </summary>
public class BattleModel : ModelBase<BattleModel>, IModel
{
	private ILogService mLogService;

	public BattleGameData mGameData;

	public string TerrainEffectPath = "TerrainEffect/";

	private readonly Dictionary<CompoundKey, TerrainEffectTemplate> mTerrainEffectMap = new Dictionary<CompoundKey, TerrainEffectTemplate>();

	private readonly Dictionary<CompoundKey, LanguageData> mTerrainEffectTextMap = new Dictionary<CompoundKey, LanguageData>();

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

	/// <summary>
	/// Reads the base game's terrain effect templates; each is keyed by mod 0 and its ID, and its
	/// triggers take their texts from the template's language data.
	/// </summary>
	void IModel.LoadInfo()
	{
		var pack = Singleton<DataManager>.Instance.Load<BuildPackData<TerrainEffectTemplate>>(TerrainEffectPath + "TerrainEffects", DataType.Game);
		if (pack == null || pack.DataMap == null)
			return;
		foreach (var keyPair in pack.DataMap)
		{
			var template = keyPair.Value;
			template.ID = new CompoundKey { ModID = 0, ID = keyPair.Key };
			if (pack.TextMap != null && pack.TextMap.TryGetValue(keyPair.Key, out var langData))
				mTerrainEffectTextMap[template.ID] = langData;
			mTerrainEffectMap[template.ID] = template;
			if (template.TriggerMap != null)
				template.SetLanguageData(GetTerrainEffectLanguageData(template.ID));
		}
	}

	public bool TryGetTerrainEffectTemplate(CompoundKey id, out TerrainEffectTemplate template)
	{
		return mTerrainEffectMap.TryGetValue(id, out template);
	}

	/// <summary>
	/// The texts of a terrain effect template, made empty on first use.
	/// </summary>
	public LanguageData GetTerrainEffectLanguageData(CompoundKey id)
	{
		if (!mTerrainEffectTextMap.TryGetValue(id, out var langData))
			mTerrainEffectTextMap[id] = langData = new LanguageData { ID = id.ID, Type = (int)LanguageType.ModifierTerrainEffect };
		langData.ChildMap ??= new Dictionary<string, LanguageData>();
		return langData;
	}
}
