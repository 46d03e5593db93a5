using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The boot: creates every model, runs the IModel life cycle, starts a new game's state, and
/// answers game data requests from data/GameData through DataManager.
/// </summary>
public class GlobalManager : SingletonMonoBehaviour<GlobalManager>
{
	public static bool VerificationFailed;

	/// <summary>
	/// Room for the four corners of a rect, as RectTransform.GetWorldCorners fills them.
	/// </summary>
	public static Vector3[] Corners = new Vector3[4];

	private readonly List<IModel> mModelList = new List<IModel>();

	private readonly Dictionary<GameDataType, object> mGameDataMap = new Dictionary<GameDataType, object>();

	private readonly ILogService mLogService = new ConsoleLogService();

	private void Awake()
	{
		gameObject.AddComponent<HotkeyManager>();
		AddModel<FunctionModel>();
		AddModel<TimeModel>();
		AddModel<TriggerModel>();
		AddModel<ModifierModel>();
		AddModel<MartialSkillModel>();
		AddModel<KnowledgeModel>();
		AddModel<BattleModel>();
		AddModel<InjuryModel>();
		AddModel<CharacterModel>();
		AddModel<MapEntityModel>();
		AddModel<ShopModel>();
		AddModel<PointStoreModel>();
		AddModel<AllianceModel>();
		AddModel<HouseModel>();
		AddModel<MapModel>();
		AddModel<MapInteractionModel>();
		AddModel<SchoolModel>();
		AddModel<ItemModel>();
		AddModel<RandomQuestModel>();
		AddModel<QuestModel>();
		AddModel<MapEntityAIModel>();
		AddModel<SocialContactModel>();
		AddModel<ArchiveModel>();
		foreach (var model in mModelList)
			model.InitModel(mLogService);
		foreach (var model in mModelList)
			model.LoadGameData();
		foreach (var model in mModelList)
			model.LoadInfo();
		foreach (var model in mModelList)
			model.AfterLoadGameData();
		SingletonMonoBehaviour<TriggerModel>.Instance.AddTriggerFunction();
		NewGame();
		SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.CreateSchool);
	}

	private void AddModel<T>() where T : SingletonMonoBehaviour<T>, IModel
	{
		mModelList.Add(gameObject.AddComponent<T>());
	}

	/// <summary>
	/// Fresh per-save state in every model.
	/// </summary>
	public void NewGame()
	{
		foreach (var model in mModelList)
			model.UnloadUserData();
		foreach (var model in mModelList)
			model.LoadUserData(null, new List<ulong>(), new List<ulong>());
		foreach (var model in mModelList)
			model.AfterLoadUserData();
	}

	public bool TryGetGameData<T>(GameDataType type, out T data)
	{
		data = Singleton<DataManager>.Instance.Load<T>("GameData/" + type, DataType.Game);
		mGameDataMap[type] = data;
		return data != null;
	}

	public void SaveGameData(GameDataType type)
	{
		if (mGameDataMap.TryGetValue(type, out var data) && data != null)
			Singleton<DataManager>.Instance.Save("GameData/" + type, data, DataType.Game);
	}

	/// <summary>
	/// The file that a model's packed game data is written to; the start reads it from there.
	/// </summary>
	public string GetPackGameDataDir(string name)
	{
		return Singleton<DataManager>.Instance.GetDir(name + "/" + name + "s", DataType.Game) + ".json";
	}

	/// <summary>
	/// Opens the screens that stay up while playing: the small map and the region screen.
	/// </summary>
	public void OpenConstantUI()
	{
		SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.SmallMap);
		SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.Region);
	}

	public void EndGame()
	{
		Application.Quit();
	}
}
