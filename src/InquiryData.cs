using System.Collections.Generic;

/// <summary>
/// A question the player can ask an entity: its answers, the trigger the asking runs, and the
/// trigger that decides whether the question is offered.
/// </summary>
public class InquiryData
{
	public string Question;

	public List<string> Answers;

	public string TriggerID;

	public string ShowTrigger;

	/// <summary>
	/// True when there is no show trigger or its conditions pass.
	/// </summary>
	public bool IsVisible()
	{
		if (string.IsNullOrEmpty(ShowTrigger))
			return true;
		var context = SingletonMonoBehaviour<ContextModel>.Instance.GetContext();
		bool visible = SingletonMonoBehaviour<TriggerModel>.Instance.CheckCondition(ShowTrigger, false, context);
		SingletonMonoBehaviour<ContextModel>.Instance.Recycle(context);
		return visible;
	}
}
