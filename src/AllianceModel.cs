/// <summary>
/// The alliances that characters belong to.
/// </summary>
public class AllianceModel : ModelBase<AllianceModel>, IModel
{
	void IModel.InitModel(ILogService logService)
	{
		mName = "Alliance";
	}

	/// <summary>
	/// The character of the entity leaves its alliance.
	/// </summary>
	public void EntityBetray(string entityID)
	{
		var chr = SingletonMonoBehaviour<MapEntityModel>.Instance.GetEntityData(entityID)?.GetTarget<Character>();
		if (chr != null)
			chr.AllianceID = 0;
	}

	public AllianceGameData mGameData = new AllianceGameData();

	void IModel.LoadGameData()
	{
		if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.Alliance, out mGameData))
			mGameData = new AllianceGameData();
	}

	public System.Collections.Generic.Dictionary<int, AllianceInfo> GetAllAllianceInfo()
	{
		return mGameData.AllianceInfoMap;
	}
}
