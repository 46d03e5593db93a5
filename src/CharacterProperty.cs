/// <summary>
/// How a character property is shown: its name, and ValueFactor, the stored units per shown unit
/// (100 for a chance stored in hundredths of a percent).
/// </summary>
public class CharacterProperty
{
	public string NameID;
	public int ValueFactor = 1;
}
