using System.Collections.Generic;

/// <summary>
/// A kind of map entity from data/MapEntityInfo/MapEntityInfos.json.
/// </summary>
public class MapEntityInfo
{
	public string ID;

	public MapEntityType Type;

	public string Name;

	/// <summary>
	/// The editor's catalog group of this kind.
	/// </summary>
	public string Catalog;

	/// <summary>
	/// What the entity stands for, e.g. the item info ID of an Item entity.
	/// </summary>
	public string TargetID;

	public string Desc;

	public List<int> GeneralInteractionList;

	/// <summary>
	/// Names of its own for general interactions, by GeneralInteractionType.
	/// </summary>
	public Dictionary<int, string> GeneralInteractionNameMap;

	public List<string> SpecialInteractionList;

	public List<InquiryData> InquiryList;

	/// <summary>
	/// Its own name for the interaction, or the interaction's.
	/// </summary>
	public string GetGeneralInteractionName(int type)
	{
		if (GeneralInteractionNameMap != null && GeneralInteractionNameMap.TryGetValue(type, out var name))
			return Singleton<LocalizationManager>.Instance.GetText(name);
		return SingletonMonoBehaviour<MapInteractionModel>.Instance.GetGeneralInteraction(type)?.GetName();
	}
}
