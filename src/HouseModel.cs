using System.Collections.Generic;

/// <summary>
/// The houses of a save by building ID; a new game starts with those of data/House/Houses.json.
/// </summary>
public class HouseModel : ModelBase<HouseModel>, IModel
{
	private Dictionary<int, HouseData> mHouseMap;

	void IModel.InitModel(ILogService logService)
	{
		mName = "House";
	}

	void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
	{
		mHouseMap = LoadUserData<Dictionary<int, HouseData>>(path, "House/Houses") ?? new Dictionary<int, HouseData>();
	}

	void IModel.SaveGame(string path)
	{
		SaveUserData(path, mHouseMap);
	}

	public HouseData GetHouseByBuildingID(int buildingID)
	{
		mHouseMap.TryGetValue(buildingID, out var house);
		return house;
	}
}
