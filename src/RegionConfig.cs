/*
 * Plain data holders for common regions with no behaviour of their own. There is static per-region
 * info and demand settings, a per-region record of building, alliance and characters, a user-data
 * container keyed by region ID, and a game-data set that extends BaseGameData. Any loading or
 * logic that fills these fields happens elsewhere.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;


public class CommonRegionData
{
	public string ID;

	public int BuildingID;

	public int AllianceID;

	public List<int> ChrList;
}

public class CommonRegionDemandData
{
	public int Time;
}

public class CommonRegionDemandInfo
{
	public string MapID;

	public CommonRegionType RegionType;

	public int ShopType;

	/// <summary>
	/// Interval bounds kept as a pair; the code here does not use them.
	/// </summary>
	public int MinInterval;

	public int MaxInterval;
}

public class CommonRegionInfo
{
	public string ID;

	public string MapID;

	public string RegionID;

	public CommonRegionType Type;

	public int Price;

	public string ForestAreaID;

	public string StopeAreaID;

	public string StableAreaID;

	public int PedestrianVolume;

	public int Consumptionlevel;

	public string SellLocationId;
}

public class CommonRegionUserData
{
	public Dictionary<string, CommonRegionData> RegionDataMap;

	public List<string> PlayerRegionList;

	/// <summary>
	/// Maps an integer key to a list of region IDs.
	/// </summary>
	public Dictionary<int, List<string>> BuildingRegionMap;

	public int UpdateCountdown;
}

public class CommonRegionGameData : BaseGameData
{
	public Dictionary<int, BuildingType> RegionBuildingTypeMap;

	public Dictionary<string, CommonRegionData> InitRegionDataMap;

	public Dictionary<string, CommonRegionInfo> RegionInfoMap;

	public int NextRegionID;

	public Dictionary<string, List<string>> ShopRegionListMap;

	public Dictionary<string, CommonRegionDemandInfo> mMapRegionDemandMap;

	public Dictionary<string, Dictionary<int, CommonRegionDemandInfo>> mMapShopDemandMap;

	public List<CommonRegionDemandInfo> DemandInfoList;

	public int UpdateInterval;

	/// <summary>
	/// One dictionary per list entry, each mapping an integer key to a float weight.
	/// </summary>
	public List<Dictionary<int, float>> ConsumptionWalletWeightMap;

    public int PlayerAllianceID;

    public int NullAllianceID;
}
