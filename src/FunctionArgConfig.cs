/// <summary>
/// How an argument of one FunctionArgType is made: its FunctionValueType and its default value.
/// </summary>
public class FunctionArgConfig
{
	public int ValueType;

	public string DefaultValue;
}
