/// <summary>
/// A template that characters are made from.
/// </summary>
public class CharacterInfo
{
	public string ID;
	public string Name;
	public int AllianceID;
	public int ChrClass;
}
