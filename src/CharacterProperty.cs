/// <summary>
/// How a character property is shown: its name, and ValueFactor, the stored units per shown unit
/// (100 for a chance stored in hundredths of a percent); its category and range.
/// </summary>
public class CharacterProperty
{
	public string NameID;
	public int ValueFactor = 1;
	public ChrPropertyCategory category;
	public int minValue;
	public int maxValue;

	public string GetName()
	{
		return LocalizationManager.Instance.GetText(NameID);
	}
}
