using System.Collections.Generic;

/// <summary>
/// Item data from data/GameData/Item.json: the categories and kinds, and what the vault holds in a new game.
/// </summary>
public class ItemGameData
{
	public Dictionary<int, ItemTypeInfo> ItemTypeInfoMap = new Dictionary<int, ItemTypeInfo>();

	public Dictionary<int, ItemSubTypeInfo> ItemSubTypeInfoMap = new Dictionary<int, ItemSubTypeInfo>();

	/// <summary>
	/// Item info ID → amount.
	/// </summary>
	public Dictionary<string, int> NewGameVaultItemMap = new Dictionary<string, int>();

	/// <summary>
	/// The chance weight of each quality (index: quality) when one is drawn.
	/// </summary>
	public List<int> QualityWeights = new List<int>();

	public List<EquipmentPositionInfo> equipmentPositionInfos = new List<EquipmentPositionInfo>();

	public Dictionary<EquipmentType, EquipmentTypeInfo> EquipmentTypeInfoMap = new Dictionary<EquipmentType, EquipmentTypeInfo>();

	public List<QualityInfo> QualityInfoList = new List<QualityInfo>();
}
