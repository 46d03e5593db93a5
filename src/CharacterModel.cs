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
		mUserData = LoadUserData<CharacterUserData>(path);
		if (path == null)
			mUserData.ChrMap = Singleton<DataManager>.Instance.Load<Dictionary<int, Character>>(GameDataDirType.ChrInfo + "/Characters", DataType.Game) ?? mUserData.ChrMap;
	}

	/// <summary>
	/// The modifiers' changes to the stats are not saved: they are summed again for every character.
	/// </summary>
	void IModel.AfterLoadUserData()
	{
		foreach (var chr in mUserData.ChrMap.Values)
			chr.UpdateModifierProperties(ModifierRefreshType.None);
	}

	void IModel.UnloadUserData()
	{
		mUserData = null;
	}

	void IModel.SaveGame(string path)
	{
		SaveUserData(path, mUserData);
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

	/// <summary>
	/// An ID no character of the save has yet.
	/// </summary>
	public int NewChrID()
	{
		while (mUserData.ChrMap.ContainsKey(++mUserData.LastChrID))
		{
		}
		return mUserData.LastChrID;
	}

	public bool IsChrExists(int id)
	{
		return GetChrByID(id) != null;
	}

	/// <summary>
	/// The character joins the player's school.
	/// </summary>
	public void AddPlayerChr(Character chr)
	{
		mUserData.ChrMap[chr.ID] = chr;
		if (!mUserData.PlayerChrIDList.Contains(chr.ID))
			mUserData.PlayerChrIDList.Add(chr.ID);
	}

	public CharacterInfo GetChrInfoByID(string id)
	{
		return id != null && mGameData.ChrInfoMap.TryGetValue(id, out var info) ? info : null;
	}

	public CharacterProperty GetPropertyInfo(CharacterPropertyType type)
	{
		return mGameData.PropertyInfoMap[type];
	}

	public ChrSetting GetChrSetting(ChrSettingType type, string index)
	{
		return mGameData.ChrSettingMap[type][index];
	}

	/// <summary>
	/// A random background of that kind that suits the gender and use.
	/// </summary>
	public string GetRandomChrSettingID(ChrSettingType type, int gender, ChrSettingUsage usage)
	{
		using (ListPool<string>.Block(out var ids))
		{
			foreach (var kv in mGameData.ChrSettingMap[type])
				if (kv.Value.Usage == usage && kv.Value.SuitsGender(gender))
					ids.Add(kv.Key);
			return ids.GetRandomValue();
		}
	}

	public CharacterNature GetCharacterNature(int nature)
	{
		return mGameData.NatureList[nature];
	}

	public GenderTypeInfo GetGenderTypeInfo(int gender)
	{
		return mGameData.GenderTypeInfoList[gender];
	}

	public Characteristic GetCharacteristic(string id)
	{
		return mGameData.CharacteristicMap[id];
	}

	/// <summary>
	/// The sum of the appearance that each part of the portrait gives.
	/// </summary>
	public int GetAppearanceFromImageSet(CharacterImageSet imageSet)
	{
		int appearance = 0;
		for (int i = 0; i < imageSet.Parts.Count && i < mGameData.ImagePartAppearances.Count; i++)
			appearance += mGameData.ImagePartAppearances[i][imageSet.Parts[i]];
		return appearance;
	}

	public void SetCustomChrImage(int chrID, CharacterImageSet imageSet)
	{
		mUserData.CustomChrImageMap[chrID] = imageSet;
	}

	public DispatchInfo GetDispatchInfo(int dispatch)
	{
		mGameData.DispatchInfoMap.TryGetValue(dispatch, out var info);
		return info;
	}

	/// <summary>
	/// A constant of the character rules from the game data, 0 when it is not set.
	/// </summary>
	public int GetConstantValue(string key)
	{
		mGameData.ConstantMap.TryGetValue(key, out int value);
		return value;
	}
}
