using System.Collections.Generic;

/// <summary>
/// Item infos from data/ItemInfo, and the items of the save.
/// </summary>
public class ItemModel : ModelBase<ItemModel>, IModel
{
	private const string ItemInfoPath = "ItemInfo/ItemInfos";

	private Dictionary<string, ItemInfo> mItemInfoMap = new Dictionary<string, ItemInfo>();

	private ItemUserData mUserData;

	void IModel.InitModel(ILogService logService)
	{
		mName = "Item";
	}

	void IModel.LoadInfo()
	{
		mItemInfoMap = Singleton<DataManager>.Instance.Load<Dictionary<string, ItemInfo>>(ItemInfoPath, DataType.Game) ?? mItemInfoMap;
	}

	void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
	{
		mUserData = path == null ? new ItemUserData() : Singleton<DataManager>.Instance.Load<ItemUserData>(mName, DataType.User, path);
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

	public Dictionary<string, ItemInfo> GetAllItemInfoMap()
	{
		return mItemInfoMap;
	}

	public bool TryGetItemInfo(string infoID, out ItemInfo info)
	{
		info = null;
		return infoID != null && mItemInfoMap.TryGetValue(infoID, out info);
	}

	public ItemData GetItemDataByID(int id)
	{
		if (mUserData != null && mUserData.ItemDataMap.TryGetValue(id, out var data))
			return data;
		return null;
	}

	/// <summary>
	/// Writes the item infos, this one among them, under the user folder.
	/// </summary>
	public void SaveItemInfo(string id)
	{
		if (mItemInfoMap.ContainsKey(id))
			Singleton<DataManager>.Instance.Save(ItemInfoPath, mItemInfoMap, DataType.Game);
	}
}
