using System.Collections.Generic;

/// <summary>
/// The characters of a save by ID; a new game starts with those of data/ChrInfo/Characters.json.
/// </summary>
public class CharacterModel : ModelBase<CharacterModel>, IModel
{
	public CharacterUserData mUserData;

	public CharacterGameData mGameData;

	void IModel.InitModel(ILogService logService)
	{
		mName = "Character";
	}

	void IModel.LoadGameData()
	{
		SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.Character, out mGameData);
	}

	void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
	{
		if (path == null)
		{
			mUserData = new CharacterUserData();
			mUserData.ChrMap = Singleton<DataManager>.Instance.Load<Dictionary<int, Character>>(GameDataDirType.ChrInfo + "/Characters", DataType.Game) ?? mUserData.ChrMap;
			return;
		}
		mUserData = Singleton<DataManager>.Instance.Load<CharacterUserData>(mName, DataType.User, path);
		if (mUserData == null)
			GlobalManager.VerificationFailed = true;
	}

	void IModel.UnloadUserData()
	{
		mUserData = null;
	}

	void IModel.SaveGame(string path)
	{
		Singleton<DataManager>.Instance.Save(mName, mUserData, DataType.User, path);
	}

	public Character GetChrByID(int id)
	{
		if (mUserData != null && mUserData.ChrMap.TryGetValue(id, out var chr))
			return chr;
		return null;
	}

	/// <summary>
	/// The school's leader, or null before there is one.
	/// </summary>
	public Character GetLeader()
	{
		return GetChrByID(mUserData.LeaderChrID);
	}

	public CharacterProperty GetPropertyInfo(CharacterPropertyType type)
	{
		return mGameData.PropertyInfoMap[type];
	}
}
