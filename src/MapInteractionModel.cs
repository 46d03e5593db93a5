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

	private MapInteractionGameData mGameData = new MapInteractionGameData();

	void IModel.LoadGameData()
	{
		if (!SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.MapInteraction, out mGameData))
			mGameData = new MapInteractionGameData();
	}

	public GeneralInteraction GetGeneralInteraction(int type)
	{
		mGameData.GeneralInteractionMap.TryGetValue(type, out var interaction);
		return interaction;
	}

	public SpecialInteraction GetSpecialInteraction(string id)
	{
		if (id != null && mSpecialInteractionMap.TryGetValue(id, out var interaction))
			return interaction;
		return null;
	}

	/// <summary>
	/// The leader does the general interaction with the entity the player is dealing with: it
	/// costs the leader its stamina and runs its trigger; an inquiry shows the entity's questions,
	/// a chase is the leader's pursuit of the entity's character. Refused, with a log line, when
	/// the leader lacks the stamina or an item it needs (IDs with no item info are not asked for).
	/// </summary>
	public void GeneralInteraction(int type)
	{
		var interaction = GetGeneralInteraction(type);
		var leader = SingletonMonoBehaviour<CharacterModel>.Instance.GetLeader();
		if (interaction.RequireItems != null && !interaction.RequireItems.TrueForAll(id => !SingletonMonoBehaviour<ItemModel>.Instance.TryGetItemInfo(id, out _) || SingletonMonoBehaviour<ItemModel>.Instance.Inventory[InventoryType.Vault].GetItemAmount(id) > 0))
		{
			SingletonMonoBehaviour<RecordModel>.Instance.AddRecord(CustomColor.Normal, Singleton<LocalizationManager>.Instance.GetText("NoRequiredItem"));
			return;
		}
		if (!SpendStamina(leader, interaction.StaminaCost))
			return;
		if (type == (int)GeneralInteractionType.Inquiry)
			EventDispatcher.Broadcast("EntityDetail.ShowInquiryList");
		else if (type == (int)GeneralInteractionType.Chase)
			SingletonMonoBehaviour<SocialContactModel>.Instance.PlayerTryToPursue(SingletonMonoBehaviour<MapModel>.Instance.InteractingEntity.GetTarget<Character>().ID);
		RunTrigger(interaction.TriggerID, SingletonMonoBehaviour<MapModel>.Instance.InteractingEntity, leader);
	}

	/// <summary>
	/// Takes the stamina from the character; false, with a log line, when it has too little.
	/// </summary>
	public bool SpendStamina(Character chr, int cost)
	{
		if (cost <= 0)
			return true;
		if (chr.GetCurrentValue(CharacterPropertyType.Stamina) < cost)
		{
			SingletonMonoBehaviour<RecordModel>.Instance.AddRecord(CustomColor.Normal, Singleton<LocalizationManager>.Instance.GetText("NoStamina"));
			return false;
		}
		chr.ChangeStatRawValue(CharacterPropertyType.Stamina, -cost);
		return true;
	}

	/// <summary>
	/// Runs the trigger with the entity and the leader in the context.
	/// </summary>
	public bool RunTrigger(string triggerID, MapEntityData entity, Character leader, bool conditionOnly = false)
	{
		if (string.IsNullOrEmpty(triggerID))
			return true;
		var context = SingletonMonoBehaviour<ContextModel>.Instance.GetContext();
		context.SetObjectArg(ContextArgType.TriggerMapEntity, entity);
		if (leader != null)
			context.SetIntArg(ContextArgType.TriggerPlayer, leader.ID);
		var triggerModel = SingletonMonoBehaviour<TriggerModel>.Instance;
		bool result = conditionOnly ? triggerModel.CheckCondition(triggerID, false, context) : triggerModel.ExecuteIgnoreEvent(triggerID, false, context);
		SingletonMonoBehaviour<ContextModel>.Instance.Recycle(context);
		return result;
	}
}
