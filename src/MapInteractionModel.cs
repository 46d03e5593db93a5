using System.Collections.Generic;

/// <summary>
/// The interactions with map entities, from data/MapInteraction.
/// </summary>
public class MapInteractionModel : ModelBase<MapInteractionModel>, IModel
{
	private const string SpecialInteractionPath = "MapInteraction/SpecialInteractions";

	private Dictionary<string, SpecialInteraction> mSpecialInteractionMap = new Dictionary<string, SpecialInteraction>();

	void IModel.InitModel(ILogService logService)
	{
		mName = "MapInteraction";
	}

	void IModel.LoadInfo()
	{
		mSpecialInteractionMap = Singleton<DataManager>.Instance.Load<Dictionary<string, SpecialInteraction>>(SpecialInteractionPath, DataType.Game) ?? mSpecialInteractionMap;
	}

	public Dictionary<string, SpecialInteraction> GetAllSpecialInteractions()
	{
		return mSpecialInteractionMap;
	}

	public void SaveAllSpecialInteracion(ulong modID)
	{
		Singleton<DataManager>.Instance.Save(SpecialInteractionPath, mSpecialInteractionMap, Custom.Distribution.ModManager.GetDataTypeByModID(modID), null, modID);
	}
}
