public class GenderTypeInfo
{
	public int ID;

	/// <summary>
	/// The text for a person of this gender ("he", "she").
	/// </summary>
	public string PersonID;
}
