/// <summary>
/// A change a modifier makes to one character property.
/// </summary>
public class AdditionalProperty
{
	public CharacterPropertyType property;
	public VariableValue Value;

	/// <summary>
	/// One line such as "HP+10".
	/// </summary>
	public string GetDetail(float value)
	{
		return property.FastToString((int)property) + (value >= 0 ? "+" : "") + value.ToString();
	}

	/// <summary>
	/// The property and the size of the change, such as "HP10"; the caller says whether it rises or falls.
	/// </summary>
	public string GetDescDetail(float value)
	{
		return property.FastToString((int)property) + UnityEngine.Mathf.Abs(value).ToString();
	}
}
