/// <summary>
/// The value a function or argument gives back; FunctionModel pools them.
/// </summary>
public class FunctionReturnData
{
	public int IntValue;

	public float FloatValue;

	public bool BoolValue;

	public object ObjectValue;

	public void Clear()
	{
		IntValue = 0;
		FloatValue = 0;
		BoolValue = false;
		ObjectValue = null;
	}
}
