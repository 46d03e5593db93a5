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
		mUserData = LoadUserData<ItemUserData>(path);
	}

	void IModel.UnloadUserData()
	{
		mUserData = null;
	}

	void IModel.SaveGame(string path)
	{
		SaveUserData(path, mUserData);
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

	/// <summary>
	/// Makes amount items of that kind at that quality, each with a new ID, and adds them to result.
	/// </summary>
	public void GenerateItemDataFromInfo(string infoID, List<ItemData> result, int amount, int quality)
	{
		if (!TryGetItemInfo(infoID, out _))
			return;
		for (int i = 0; i < amount; i++)
		{
			int id = mUserData.ItemDataMap.Count;
			while (mUserData.ItemDataMap.ContainsKey(id))
				id++;
			var item = new ItemData { ID = id, InfoID = infoID };
			item.SetProperty(ItemProperty.Quality, quality);
			mUserData.ItemDataMap[id] = item;
			result.Add(item);
		}
	}

	/// <summary>
	/// A quality drawn by the weights of ItemGameData.QualityWeights (index: quality).
	/// </summary>
	public int RandomQuality()
	{
		var weights = mGameData.QualityWeights;
		int total = 0;
		foreach (int w in weights)
			total += w;
		int roll = UnityEngine.Random.Range(0, total);
		for (int i = 0; i < weights.Count; i++)
		{
			roll -= weights[i];
			if (roll < 0)
				return i;
		}
		return 0;
	}

	public ItemGameData mGameData;

	private readonly Stack<ItemFilter> mItemFilterPool = new Stack<ItemFilter>();

	void IModel.LoadGameData()
	{
		if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.Item, out mGameData))
			UnityEngine.Debug.LogError(mName + "Model 游戏数据加载失败");
	}

	/// <summary>
	/// A new game's vault gets the items the game data lists.
	/// </summary>
	void IModel.AfterLoadUserData()
	{
		if (mUserData.Inventory != null)
			return;
		mUserData.Inventory = new InventoryCollection();
		int id = 0;
		foreach (int key in mUserData.ItemDataMap.Keys)
			if (key > id)
				id = key;
		foreach (var pair in mGameData.NewGameVaultItemMap)
			for (int i = 0; i < pair.Value; i++)
			{
				var item = new ItemData { ID = ++id, InfoID = pair.Key };
				mUserData.ItemDataMap[item.ID] = item;
				Inventory[InventoryType.Vault].AddItem(item);
			}
	}

	public InventoryCollection Inventory => mUserData.Inventory;

	public ItemTypeInfo GetItemTypeInfo(int type)
	{
		return mGameData.ItemTypeInfoMap.TryGetValue(type, out var info) ? info : null;
	}

	public ItemSubTypeInfo GetItemSubTypeInfo(int subType)
	{
		return mGameData.ItemSubTypeInfoMap.TryGetValue(subType, out var info) ? info : null;
	}

	/// <summary>
	/// The category of that item info: the parent type of its kind, or -1 when unknown.
	/// </summary>
	public int GetItemType(string infoID)
	{
		return TryGetItemInfo(infoID, out var info) ? GetItemSubTypeInfo(info.SubType)?.ParentType ?? -1 : -1;
	}

	public ItemFilter GetItemFilter()
	{
		return mItemFilterPool.Count > 0 ? mItemFilterPool.Pop() : new ItemFilter();
	}

	public void RecycleItemFilter(ItemFilter filter)
	{
		filter.Reset();
		mItemFilterPool.Push(filter);
	}

	/// <summary>
	/// Packs that amount of the item for travel by default; 0 takes it off the list.
	/// </summary>
	public void SetDefaultTravelItem(string infoID, int amount)
	{
		if (amount > 0)
			mUserData.DefaultTravelItemMap[infoID] = amount;
		else
			mUserData.DefaultTravelItemMap.Remove(infoID);
	}

	public bool IsDefaultTravelItem(string infoID)
	{
		return mUserData.DefaultTravelItemMap.ContainsKey(infoID);
	}

	public int GetDefaultTravelItemAmount(string infoID)
	{
		mUserData.DefaultTravelItemMap.TryGetValue(infoID, out int amount);
		return amount;
	}

	/// <summary>
	/// Adds the infos of the default travel items of that category (-1: all).
	/// </summary>
	public void GetDefaultTravelItemList(int type, List<ItemInfo> result)
	{
		foreach (string infoID in mUserData.DefaultTravelItemMap.Keys)
			if (TryGetItemInfo(infoID, out var info) && (type == -1 || GetItemType(infoID) == type))
				result.Add(info);
	}

	/// <summary>
	/// The weight of all default travel items: each amount times the item's weight.
	/// </summary>
	public int GetDefaultTravelItemsWeight()
	{
		int weight = 0;
		foreach (var pair in mUserData.DefaultTravelItemMap)
			if (TryGetItemInfo(pair.Key, out var info))
				weight += pair.Value * info.Weight;
		return weight;
	}

	public int GetMoney()
	{
		return mUserData.Money;
	}

	/// <summary>
	/// Adds (or, negative, takes) money; the record tells of it.
	/// </summary>
	public void AddMoney(int amount, MsgShowType showType)
	{
		mUserData.Money += amount;
		SingletonMonoBehaviour<RecordModel>.Instance.AddRecord(CustomColor.Normal, LocalizationManager.Instance.FormatTextID(amount >= 0 ? "GainMoney" : "LoseMoney", GetMoneyText(UnityEngine.Mathf.Abs(amount))));
	}

	public string GetMoneyText(int amount)
	{
		return LocalizationManager.Instance.FormatTextID("MoneyText", amount);
	}

	public EquipmentTypeInfo GetEquipmentTypeInfo(EquipmentType type)
	{
		mGameData.EquipmentTypeInfoMap.TryGetValue(type, out var info);
		return info;
	}

	public QualityInfo GetQualityInfo(int quality)
	{
		return mGameData.QualityInfoList[quality];
	}
}
