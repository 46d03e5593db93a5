using System.Collections.Generic;

/// <summary>
/// The point stores: their infos by the ID of the entity keeping them, and their goods per save.
/// </summary>
public class PointStoreModel : ModelBase<PointStoreModel>, IModel
{
	private Dictionary<string, PointStoreInfo> mStoreInfoMap = new Dictionary<string, PointStoreInfo>();

	private Dictionary<string, PointStoreData> mStoreDataMap;

	void IModel.InitModel(ILogService logService)
	{
		mName = "PointStore";
	}

	void IModel.LoadInfo()
	{
		mStoreInfoMap = Singleton<DataManager>.Instance.Load<Dictionary<string, PointStoreInfo>>("PointStore/PointStores", DataType.Game) ?? mStoreInfoMap;
	}

	void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
	{
		mStoreDataMap = LoadUserData<Dictionary<string, PointStoreData>>(path);
	}

	void IModel.SaveGame(string path)
	{
		SaveUserData(path, mStoreDataMap);
	}

	public PointStoreInfo GetStoreInfo(string entityID)
	{
		if (entityID != null && mStoreInfoMap.TryGetValue(entityID, out var info))
			return info;
		return null;
	}

	/// <summary>
	/// The store's data, made on first use.
	/// </summary>
	public PointStoreData AddStoreData(string entityID)
	{
		if (!mStoreDataMap.TryGetValue(entityID, out var data))
			mStoreDataMap[entityID] = data = new PointStoreData();
		return data;
	}
}
