/// <summary>
/// An alliance; a family one is a clan whose name a school may not take.
/// </summary>
public class AllianceInfo
{
	public int ID;
	public string NameID;
	public bool IsFamily;

	public string GetName()
	{
		return LocalizationManager.Instance.GetText(NameID);
	}
}
