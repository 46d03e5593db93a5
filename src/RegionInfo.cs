using System.Collections.Generic;

/// <summary>
/// A region of a map: its exits and the IDs of the entities in it.
/// </summary>
public class RegionInfo
{
	public string ID;

	public string Name;

	public List<ExitInfo> ExitInfoList = new List<ExitInfo>();

	public List<string> EntityIDList = new List<string>();

	public string GetName()
	{
		return Singleton<LocalizationManager>.Instance.GetText(Name);
	}
}
