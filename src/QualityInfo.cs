/// <summary>
/// A quality entry whose name is looked up from NameID through LocalizationManager on each call.
/// </summary>
public class QualityInfo
{
	public string NameID;

	public string GetName()
	{
		return Singleton<LocalizationManager>.Instance.GetText(NameID);
	}
}
