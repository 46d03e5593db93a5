using System.Collections.Generic;

/// <summary>
/// What a move does when performed: its trigger, the modifiers it puts on, the effects it plays.
/// </summary>
public class MovePerformInfo
{
	public string TriggerID;
	public List<PerformModifier> PerformModifiers;
	public List<PerformEffect> PerformEffects;
}
