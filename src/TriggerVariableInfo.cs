/// <summary>
/// A defined trigger variable: its name and its type, a key of TriggerVariableTypeInfoMap.
/// </summary>
public class TriggerVariableInfo
{
	public string Name;

	public int Type;
}
