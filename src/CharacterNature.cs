/// <summary>
/// A character nature's name and description, both held as text IDs.
/// </summary>
public class CharacterNature
{
	public string NameID;
	public string DescID;
}
