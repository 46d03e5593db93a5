/// <summary>
/// Seven value kinds, scalars then lists, valued 0 to 6 in declared order.
/// </summary>
public enum TriggerVariableValueType
{
	Int,
	Float,
	Bool,
	String,
	IntList,
	FloatList,
	StringList,
}
