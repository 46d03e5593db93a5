/// <summary>
/// A character trait.
/// </summary>
public class Characteristic
{
	public string ID;
	public string NameID;
	public CharacteristicFlags Flags;

	public string GetName()
	{
		return LocalizationManager.Instance.GetText(NameID);
	}
}
