/// <summary>
/// One parameter of a function: its name, its FunctionArgType name, and whether it takes a list.
/// </summary>
public class FunctionParamConfig
{
	public string Name;

	public string ArgType;

	public bool Multi;
}
