/// <summary>
/// The player's school; its game data from data/GameData/School.json.
/// </summary>
public class SchoolModel : ModelBase<SchoolModel>, IModel
{
	public SchoolGameData mGameData = new SchoolGameData();

	void IModel.InitModel(ILogService logService)
	{
		mName = "School";
	}

	void IModel.LoadGameData()
	{
		if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.School, out mGameData))
			mGameData = new SchoolGameData();
	}

	public void SaveByEditor()
	{
		SingletonMonoBehaviour<GlobalManager>.Instance.SaveGameData(GameDataType.School);
	}
}
