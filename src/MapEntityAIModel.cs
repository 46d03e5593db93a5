/// <summary>
/// The rules of the map entities' AI; game data from data/GameData/MapEntityAI.json.
/// </summary>
public class MapEntityAIModel : ModelBase<MapEntityAIModel>, IModel
{
	public MapEntityAIGameData mGameData = new MapEntityAIGameData();

	void IModel.InitModel(ILogService logService)
	{
		mName = "MapEntityAI";
	}

	void IModel.LoadGameData()
	{
		if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.MapEntityAI, out mGameData))
			mGameData = new MapEntityAIGameData();
	}
}
