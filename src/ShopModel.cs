using System.Collections.Generic;

/// <summary>
/// The shops by the ID of the entity keeping them: a new game's from data/Shop/Shops.json, then per save.
/// </summary>
public class ShopModel : ModelBase<ShopModel>, IModel
{
	private Dictionary<string, ShopData> mShopDataMap;

	void IModel.InitModel(ILogService logService)
	{
		mName = "Shop";
	}

	void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
	{
		mShopDataMap = LoadUserData<Dictionary<string, ShopData>>(path, "Shop/Shops") ?? new Dictionary<string, ShopData>();
	}

	void IModel.SaveGame(string path)
	{
		SaveUserData(path, mShopDataMap);
	}

	public ShopData GetShopData(string entityID)
	{
		if (entityID != null && mShopDataMap.TryGetValue(entityID, out var shopData))
			return shopData;
		return null;
	}

	public void AddCustomShopItem(string entityID, ShopData shopData, ShopItem shopItem)
	{
		shopData.CustomItemList.Add(shopItem);
	}
}
