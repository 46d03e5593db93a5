/// <summary>
/// Three trigger parts valued 0, 1 and 2 in declared order, so Event is the default.
/// </summary>
public enum TriggerComponentType
{
	Event,
	Condition,
	Action,
}
