/// <summary>
/// An interaction that only some map entities offer: the trigger it runs, and the triggers that
/// decide whether it can run and whether it is shown.
/// </summary>
public class SpecialInteraction
{
	public string ID;

	public string TriggerID;

	public string ConditionTrigger;

	public string ShowTrigger;

	public string Name;

	public int StaminaCost;

	public string Tooltip;

	/// <summary>
	/// True when there is no show trigger or its conditions pass for the entity.
	/// </summary>
	public bool IsShown(MapEntityData entity)
	{
		return SingletonMonoBehaviour<MapInteractionModel>.Instance.RunTrigger(ShowTrigger, entity, SingletonMonoBehaviour<CharacterModel>.Instance.GetLeader(), true);
	}

	/// <summary>
	/// The leader does it with the entity the player is dealing with: when the condition trigger
	/// passes and the stamina is there, it costs the stamina and runs the trigger.
	/// </summary>
	public void Execute()
	{
		var model = SingletonMonoBehaviour<MapInteractionModel>.Instance;
		var entity = SingletonMonoBehaviour<MapModel>.Instance.InteractingEntity;
		var leader = SingletonMonoBehaviour<CharacterModel>.Instance.GetLeader();
		if (model.RunTrigger(ConditionTrigger, entity, leader, true) && model.SpendStamina(leader, StaminaCost))
			model.RunTrigger(TriggerID, entity, leader);
	}
}
