/// <summary>
/// A trigger variable type; VariableValueType is a TriggerVariableValueType.
/// </summary>
public class TriggerVariableTypeInfo
{
	public int VariableValueType;
}
