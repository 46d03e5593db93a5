using System.Collections.Generic;

/// <summary>
/// A trigger variable's value in a save; the field used depends on the variable's value type.
/// </summary>
public class TriggerVariableData
{
	public string ID;

	public int IntValue;

	public float FloatValue;

	public bool BoolValue;

	public string StringValue;

	public List<int> IntList;

	public List<float> FloatList;

	public List<string> StringList;
}
