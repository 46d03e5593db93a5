public class GenderTypeInfo
{
	/// <summary>
	/// The text for a person of this gender ("he", "she").
	/// </summary>
	public string PersonID;
}
