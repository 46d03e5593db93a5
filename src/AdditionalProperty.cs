/// <summary>
/// A change a modifier makes to one character property.
/// </summary>
public class AdditionalProperty
{
	public CharacterPropertyType property;
	public VariableValue Value;

	/// <summary>
	/// One line such as "气血+10", with the property's name from the data.
	/// </summary>
	public string GetDetail(float value)
	{
		return SingletonMonoBehaviour<CharacterModel>.Instance.GetPropertyInfo(property).GetName() + (value >= 0 ? "+" : "") + value.ToString();
	}

	/// <summary>
	/// The property and the size of the change, such as "气血10"; the caller says whether it rises or falls.
	/// </summary>
	public string GetDescDetail(float value)
	{
		return SingletonMonoBehaviour<CharacterModel>.Instance.GetPropertyInfo(property).GetName() + UnityEngine.Mathf.Abs(value).ToString();
	}
}
