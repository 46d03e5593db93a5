/// <summary>
/// A duty's name, from the character game data.
/// </summary>
public class DispatchInfo
{
	public string NameID;

	public string GetName()
	{
		return Singleton<LocalizationManager>.Instance.GetText(NameID);
	}
}
