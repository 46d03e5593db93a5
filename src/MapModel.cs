using System.Collections.Generic;

/// <summary>
/// The maps: their infos from data/Map, one folder per map; per save, the maps as they are now,
/// where the player is, and a pending teleport, done once its quarter comes.
/// </summary>
public class MapModel : ModelBase<MapModel>, IModel
{
	public MapUserData mUserData;

	public MapGameData mGameData = new MapGameData();

	private Dictionary<string, MapInfo> mMapInfoMap = new Dictionary<string, MapInfo>();

	void IModel.InitModel(ILogService logService)
	{
		mName = "Map";
		EventDispatcher.AddListener("Time.UpdateQuarter", OnQuarterChanged);
	}

	void IModel.LoadGameData()
	{
		if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.Map, out mGameData))
			mGameData = new MapGameData();
	}

	void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
	{
		mUserData = LoadUserData<MapUserData>(path);
	}

	void IModel.UnloadUserData()
	{
		mUserData = null;
	}

	void IModel.SaveGame(string path)
	{
		SaveUserData(path, mUserData);
	}

	void IModel.LoadInfo()
	{
		var dirs = new List<string>();
		Singleton<DataManager>.Instance.GetAllDirName(ref dirs, GameDataDirType.Map + "/", DataType.Game, -1);
		foreach (var id in dirs)
			LoadMapByEditor(id);
	}

	public Dictionary<string, MapInfo> GetAllMapInfos()
	{
		return mMapInfoMap;
	}

	public MapInfo GetMapInfo(string mapID)
	{
		if (mapID != null && mMapInfoMap.TryGetValue(mapID, out var mapInfo))
			return mapInfo;
		return null;
	}

	public RegionInfo GetRegionInfo(string mapID, string regionID)
	{
		var mapInfo = GetMapInfo(mapID);
		if (mapInfo != null && regionID != null && mapInfo.RegionDataDict.TryGetValue(regionID, out var regionInfo))
			return regionInfo;
		return null;
	}

	public bool TryGetMapData(string mapID, out MapData mapData)
	{
		mapData = null;
		return mapID != null && mUserData != null && mUserData.MapDataMap.TryGetValue(mapID, out mapData);
	}

	private MapData GetOrCreateMapData(string mapID)
	{
		if (TryGetMapData(mapID, out var mapData))
			return mapData;
		var mapInfo = GetMapInfo(mapID);
		if (mapInfo == null)
			return null;
		mapData = new MapData { ID = mapID };
		foreach (var kv in mapInfo.RegionDataDict)
			mapData.RegionDataDict[kv.Key] = new RegionInfo { ID = kv.Key, EntityIDList = new List<string>(kv.Value.EntityIDList) };
		mUserData.MapDataMap[mapID] = mapData;
		return mapData;
	}

	public bool HasState(MapPlayerState state)
	{
		return mUserData.State == state;
	}

	/// <summary>
	/// The player is now in the region; the small map and the region screen show it.
	/// </summary>
	public void MoveTo(string mapID, string regionID)
	{
		if (GetRegionInfo(mapID, regionID) == null)
			return;
		GetOrCreateMapData(mapID);
		mUserData.CurMapID = mapID;
		mUserData.CurRegionID = regionID;
		if (!IsRegionExplored(mapID, regionID))
			mUserData.ExploredRegionList.Add(mapID + "/" + regionID);
		PanelSmallMap.SetArgs(SmallMapMode.Show, mapID, regionID, true);
		SingletonMonoBehaviour<UIManager>.Instance.RefreshUniquePanel(PanelEnum.SmallMap);
		SingletonMonoBehaviour<UIManager>.Instance.RefreshUniquePanel(PanelEnum.Region);
	}

	/// <summary>
	/// The player is teleporting until the delay, in quarters, has passed, then is in the region.
	/// </summary>
	public void DelayedTeleport(string mapID, string regionID, int delay)
	{
		mUserData.State = MapPlayerState.Teleporting;
		mUserData.TeleportMapID = mapID;
		mUserData.TeleportRegionID = regionID;
		mUserData.TeleportQuarter = SingletonMonoBehaviour<TimeModel>.Instance.TotalQuarters + delay;
	}

	private void OnQuarterChanged()
	{
		if (mUserData != null && mUserData.State == MapPlayerState.Teleporting && mUserData.TeleportQuarter <= SingletonMonoBehaviour<TimeModel>.Instance.TotalQuarters)
		{
			mUserData.State = MapPlayerState.Idle;
			MoveTo(mUserData.TeleportMapID, mUserData.TeleportRegionID);
		}
	}

	/// <summary>
	/// Moves the entity from its region to this one. False when the region is unknown.
	/// </summary>
	public bool MoveEntity(string mapID, string regionID, MapEntityData entity)
	{
		if (entity == null || GetRegionInfo(mapID, regionID) == null)
			return false;
		RemoveEntityFromRegion(entity);
		GetOrCreateMapData(mapID).RegionDataDict[regionID].EntityIDList.Add(entity.ID);
		entity.LocationID = mapID;
		entity.RegionID = regionID;
		return true;
	}

	/// <summary>
	/// Takes the entity out of the region it stands in now.
	/// </summary>
	public void RemoveEntityFromRegion(MapEntityData entity)
	{
		var mapData = GetOrCreateMapData(entity.LocationID);
		if (mapData != null && entity.RegionID != null && mapData.RegionDataDict.TryGetValue(entity.RegionID, out var region))
			region.EntityIDList.Remove(entity.ID);
	}

	/// <summary>
	/// Sets up a battle with the player: its log name, the enemies and, when allowed, the assistants.
	/// False when a battle is already set up. Every caller passes false for flag, whose use is not
	/// known from them; it is not used.
	/// </summary>
	public bool SetBattle(BattleType type, string logName, List<int> enemyIDList, List<int> assistantIDList, bool flag, bool allowAssistants)
	{
		var setting = new BattleSetting { Type = type, LogName = logName, EnemyIDList = new List<int>(enemyIDList) };
		if (allowAssistants)
			setting.AssistantIDList.AddRange(assistantIDList);
		return SingletonMonoBehaviour<BattleManager>.Instance.SetBattle(setting);
	}

	/// <summary>
	/// Writes the map's info under the user folder, where the start reads it first; with
	/// saveEntities, the entities deleted from the map leave the saved entities too.
	/// </summary>
	public void SaveMapByEditor(string mapID, bool saveEntities)
	{
		var mapInfo = GetMapInfo(mapID);
		if (mapInfo != null)
			Singleton<DataManager>.Instance.Save(GameDataDirType.Map + "/" + mapID + "/" + mapID, mapInfo, DataType.Game);
		if (saveEntities)
			SingletonMonoBehaviour<MapEntityModel>.Instance.SaveRemovedEntitiesByEditor(mapID);
	}

	/// <summary>
	/// True while the player is out on the map rather than at the school.
	/// </summary>
	public static bool IsTraveling;

	/// <summary>
	/// The player enters the map at its start region.
	/// </summary>
	public void EnterMap(string mapID)
	{
		var mapInfo = GetMapInfo(mapID);
		if (mapInfo != null)
			MoveTo(mapID, mapInfo.StartRegionID);
	}

	/// <summary>
	/// Reads the map and its texts again as saved (the user folder first), for the editor; a map
	/// with no saved texts gets them from its own names.
	/// </summary>
	public void LoadMapByEditor(string mapID)
	{
		var mapInfo = Singleton<DataManager>.Instance.Load<MapInfo>(GameDataDirType.Map + "/" + mapID + "/" + mapID, DataType.Game);
		var dataType = Custom.Distribution.ModManager.GetDataTypeByModID(mapInfo.ModID);
		var languageData = Singleton<LocalizationManager>.Instance.LoadLanguageData(LanguageDataType.Map, mapID, dataType, mapInfo.ModID);
		if (languageData == null)
		{
			languageData = new LanguageData { ID = mapID, Type = LanguageDataType.Map };
			languageData.SetText("Name", mapInfo.Name);
		}
		mapInfo.SetLanguageData(languageData);
		mMapInfoMap[mapID] = mapInfo;
	}

	/// <summary>
	/// Shifts the map's regions so that their bounds are centred on (0, 0).
	/// </summary>
	public void SetRegionPos(string mapID)
	{
		var regions = GetMapInfo(mapID).RegionDataDict.Values;
		int minX = int.MaxValue, maxX = int.MinValue, minY = int.MaxValue, maxY = int.MinValue;
		foreach (var region in regions)
		{
			minX = System.Math.Min(minX, region.CoordX);
			maxX = System.Math.Max(maxX, region.CoordX);
			minY = System.Math.Min(minY, region.CoordY);
			maxY = System.Math.Max(maxY, region.CoordY);
		}
		int dx = (minX + maxX) / 2, dy = (minY + maxY) / 2;
		foreach (var region in regions)
		{
			region.CoordX -= dx;
			region.CoordY -= dy;
		}
	}

	/// <summary>
	/// Writes the texts of the editor's maps of that mod.
	/// </summary>
	public void SaveByEditor(ulong modID)
	{
		foreach (var mapInfo in mMapInfoMap.Values)
			if (mapInfo.ModID == modID && mapInfo.GetLanguageData() != null)
				Singleton<LocalizationManager>.Instance.SaveLanguageData(LanguageDataType.Map, mapInfo.ID, mapInfo.GetLanguageData(), modID);
	}

	/// <summary>
	/// Adds a region made from the template to the map, under a new ID when regionID is null.
	/// </summary>
	public RegionInfo CreateRegionInfo(string mapID, string regionID, string templateID)
	{
		var mapInfo = GetMapInfo(mapID);
		var template = mGameData.RegionTemplateMap[templateID];
		for (int i = mapInfo.RegionDataDict.Count; regionID == null; i++)
			if (!mapInfo.RegionDataDict.ContainsKey(mapID + "_" + i))
				regionID = mapID + "_" + i;
		var regionInfo = new RegionInfo { ID = regionID, Name = template.Name, Attributes = template.Attributes };
		if (template.PropertyMap != null)
			regionInfo.PropertyMap = new Dictionary<int, int>(template.PropertyMap);
		var languageData = new LanguageData { ID = regionID, Type = LanguageDataType.Map };
		languageData.SetText("Name", template.Name);
		languageData.SetText("Desc", template.Desc);
		mapInfo.GetLanguageData().ChildMap[regionID] = languageData;
		mapInfo.RegionDataDict[regionID] = regionInfo;
		regionInfo.SetLanguageData(languageData);
		return regionInfo;
	}

	public RegionInfo GetCurRegionInfo()
	{
		return GetRegionInfo(mUserData.CurMapID, mUserData.CurRegionID);
	}

	/// <summary>
	/// True once the player has been in the region.
	/// </summary>
	public bool IsRegionExplored(string mapID, string regionID)
	{
		return mUserData.ExploredRegionList.Contains(mapID + "/" + regionID);
	}

	public bool HasMapFlag(string flag)
	{
		return flag != null && mUserData.MapFlagList.Contains(flag);
	}

	/// <summary>
	/// The entity the player is dealing with.
	/// </summary>
	public MapEntityData InteractingEntity;

	public MapPlayerState CurrentState => mUserData.State;

	/// <summary>
	/// The player deals with the entity: its detail panel opens.
	/// </summary>
	public void InteractWith(MapEntityData entity)
	{
		InteractingEntity = entity;
		SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.EntityDetail);
	}
}
