using System.Collections.Generic;

/// <summary>
/// An interaction any entity of a kind can offer: its name, stamina cost (thousandths), the items
/// it needs, its tooltip text and the trigger it runs.
/// </summary>
public class GeneralInteraction
{
	public GeneralInteractionType Type;

	public string NameID;

	public int StaminaCost;

	public List<string> RequireItems;

	public string Tooltip;

	public string TriggerID;

	public string GetName()
	{
		return Singleton<LocalizationManager>.Instance.GetText(NameID);
	}
}
