/// <summary>
/// The info of a character property: its name, category and range.
/// </summary>
public class CharacterProperty
{
	public string NameID;
	public ChrPropertyCategory category;
	public int minValue;
	public int maxValue;
	public int ValueFactor = 1;

	public string GetName()
	{
		return LocalizationManager.Instance.GetText(NameID);
	}
}
