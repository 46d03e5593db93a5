using System.Collections.Generic;

/// <summary>
/// The map entities: their kinds from data/MapEntityInfo, the entities a new game starts with from
/// data/MapEntityData, and per save the entities, the player's followers, assistants and hostage.
/// Each new quarter destroys the entities on the destruction list and those whose time is up.
/// </summary>
public class MapEntityModel : ModelBase<MapEntityModel>, IModel
{
	public MapEntityUserData mUserData;

	private Dictionary<string, MapEntityInfo> mEntityInfoMap = new Dictionary<string, MapEntityInfo>();

	void IModel.InitModel(ILogService logService)
	{
		mName = "MapEntity";
		EventDispatcher.AddListener("Time.UpdateQuarter", OnQuarterChanged);
	}

	void IModel.LoadInfo()
	{
		mEntityInfoMap = Singleton<DataManager>.Instance.Load<Dictionary<string, MapEntityInfo>>(GameDataDirType.MapEntityInfo + "/MapEntityInfos", DataType.Game) ?? mEntityInfoMap;
	}

	void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
	{
		mUserData = LoadUserData<MapEntityUserData>(path);
		if (path == null)
			mUserData.EntityMap = Singleton<DataManager>.Instance.Load<Dictionary<string, MapEntityData>>(GameDataDirType.MapEntityData + "/MapEntities", DataType.Game) ?? mUserData.EntityMap;
	}

	void IModel.UnloadUserData()
	{
		mUserData = null;
	}

	void IModel.SaveGame(string path)
	{
		SaveUserData(path, mUserData);
	}

	public MapEntityInfo GetEntityInfo(string infoID)
	{
		if (infoID != null && mEntityInfoMap.TryGetValue(infoID, out var info))
			return info;
		return null;
	}

	public bool TryGetEntityData(string id, out MapEntityData data)
	{
		data = null;
		return id != null && mUserData != null && mUserData.EntityMap.TryGetValue(id, out data);
	}

	public MapEntityData GetEntityData(string id)
	{
		TryGetEntityData(id, out var data);
		return data;
	}

	/// <summary>
	/// The entity is destroyed at the next quarter. showMsg writes its death to the log then.
	/// </summary>
	public void AddToDestructionList(string id, bool showMsg = true)
	{
		mUserData.DestructionMap[id] = showMsg;
	}

	public void SetFollower(string id, bool follow)
	{
		SetListed(mUserData.FollowerList, id, follow);
	}

	public bool IsFollower(string id)
	{
		return mUserData.FollowerList.Contains(id);
	}

	public void SetAssistant(string id, bool assist)
	{
		SetListed(mUserData.AssistantList, id, assist);
	}

	private static void SetListed(List<string> list, string id, bool listed)
	{
		list.Remove(id);
		if (listed)
			list.Add(id);
	}

	/// <summary>
	/// Takes the entity out of its region, the party and the game.
	/// </summary>
	public void RemoveEntity(string id)
	{
		if (!TryGetEntityData(id, out var data))
			return;
		SingletonMonoBehaviour<MapModel>.Instance.RemoveEntityFromRegion(data);
		mUserData.EntityMap.Remove(id);
		mUserData.FollowerList.Remove(id);
		mUserData.AssistantList.Remove(id);
		if (mUserData.HostageID == id)
			mUserData.HostageID = null;
	}

	private void OnQuarterChanged()
	{
		if (mUserData == null)
			return;
		int now = SingletonMonoBehaviour<TimeModel>.Instance.TotalQuarters;
		foreach (var data in new List<MapEntityData>(mUserData.EntityMap.Values))
			if (data.TryGetTemporaryValue(EntityTempValue.DestructTime, out int time) && time <= now)
				AddToDestructionList(data.ID);
		var destruction = new Dictionary<string, bool>(mUserData.DestructionMap);
		mUserData.DestructionMap.Clear();
		foreach (var kv in destruction)
			GetEntityData(kv.Key)?.Die(kv.Value);
	}

	/// <summary>
	/// Makes amount entities of that kind standing for the character, each with a new ID, and adds
	/// them to result.
	/// </summary>
	public void CreateEntityDataWithTargetID(string entityInfoID, int amount, List<MapEntityData> result, int targetChrID)
	{
		var info = GetEntityInfo(entityInfoID);
		if (info == null)
			return;
		for (int i = 0, n = mUserData.EntityMap.Count; i < amount; i++)
		{
			while (mUserData.EntityMap.ContainsKey(entityInfoID + "_" + n))
				n++;
			var data = MapEntityData.Create(info.Type);
			data.ID = entityInfoID + "_" + n;
			data.InfoID = entityInfoID;
			data.TargetID = targetChrID;
			mUserData.EntityMap[data.ID] = data;
			result.Add(data);
		}
	}

	/// <summary>
	/// The character entity of the character, or null when it stands on no map.
	/// </summary>
	public MapEntityData GetEntityByChrID(int chrID)
	{
		foreach (var data in mUserData.EntityMap.Values)
			if (data is CharacterEntity && data.TargetID == chrID)
				return data;
		return null;
	}

	/// <summary>
	/// The entities as a new game starts with them, as the editor works on them.
	/// </summary>
	public Dictionary<string, MapEntityData> OriginEntityDict = new Dictionary<string, MapEntityData>();

	private static readonly string OriginEntityFile = GameDataDirType.MapEntityData + "/MapEntities";

	public Dictionary<string, MapEntityInfo> GetAllEntityInfos()
	{
		return mEntityInfoMap;
	}

	public MapEntityData GetOriginData(string id)
	{
		OriginEntityDict.TryGetValue(id, out var data);
		return data;
	}

	private Dictionary<string, MapEntityData> LoadOriginEntities()
	{
		return Singleton<DataManager>.Instance.Load<Dictionary<string, MapEntityData>>(OriginEntityFile, DataType.Game) ?? new Dictionary<string, MapEntityData>();
	}

	/// <summary>
	/// Reads the map's entities again as saved (the user folder first), dropping unsaved ones.
	/// </summary>
	public void LoadEntitiesByEditor(string mapID)
	{
		foreach (var data in new List<MapEntityData>(OriginEntityDict.Values))
			if (data.LocationID == mapID)
				OriginEntityDict.Remove(data.ID);
		foreach (var kv in LoadOriginEntities())
			if (kv.Value.LocationID == mapID || !OriginEntityDict.ContainsKey(kv.Key))
				OriginEntityDict[kv.Key] = kv.Value;
	}

	/// <summary>
	/// Writes the entity into the saved entities under the user folder.
	/// </summary>
	public void SaveEntityDataByEditor(MapEntityData entityData)
	{
		var saved = LoadOriginEntities();
		saved[entityData.ID] = entityData;
		Singleton<DataManager>.Instance.Save(OriginEntityFile, saved, DataType.Game);
	}

	/// <summary>
	/// Makes amount new entities of that kind, each under an ID of its own.
	/// </summary>
	public void CreateEntityDataByEditor(string infoID, int amount, ulong modID, List<MapEntityData> list)
	{
		var info = GetEntityInfo(infoID);
		for (int n = 0, made = 0; made < amount; n++)
		{
			string id = infoID + "_" + n;
			if (OriginEntityDict.ContainsKey(id))
				continue;
			made++;
			var data = MapEntityData.Create(info.Type);
			data.ID = id;
			data.InfoID = infoID;
			data.ModID = modID;
			OriginEntityDict[id] = data;
			list.Add(data);
		}
	}

	private HashSet<string> mRemovedEntityIDSet = new HashSet<string>();

	/// <summary>
	/// Deletes the entity; the saved entities lose it when its map is saved.
	/// </summary>
	public void RemoveEntityByEditor(string id)
	{
		OriginEntityDict.Remove(id);
		mRemovedEntityIDSet.Add(id);
	}

	/// <summary>
	/// Drops from the saved entities those of the map that the editor has deleted and not read again.
	/// </summary>
	public void SaveRemovedEntitiesByEditor(string mapID)
	{
		var saved = LoadOriginEntities();
		int count = saved.Count;
		foreach (var id in mRemovedEntityIDSet)
			if (!OriginEntityDict.ContainsKey(id) && saved.TryGetValue(id, out var data) && data.LocationID == mapID)
				saved.Remove(id);
		if (saved.Count < count)
			Singleton<DataManager>.Instance.Save(OriginEntityFile, saved, DataType.Game);
	}

	/// <summary>
	/// The editor's order of entity IDs: by kind, then by ID.
	/// </summary>
	public int SortEditorEntityList(string a, string b)
	{
		int result = string.CompareOrdinal(GetOriginData(a).InfoID, GetOriginData(b).InfoID);
		return result != 0 ? result : string.CompareOrdinal(a, b);
	}
}
