/// <summary>
/// One background of a character: its kind and its ID among that kind's settings.
/// </summary>
public class CharacterSettingData
{
	public ChrSettingType type;
	public string index;
}
