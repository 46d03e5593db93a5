using System.Collections.Generic;

/// <summary>
/// A background: which genders and uses it suits (GenderRequirement bits, 0: any), the property
/// and knowledge bonuses it gives, and its text with [PLAYER] and [IT] tags.
/// </summary>
public class ChrSetting
{
	public string ID;
	public int GenderFlag;
	public ChrSettingUsage Usage;
	public List<AdditionalProperty> Properties;
	public Dictionary<string, int> KnowledgeMap;
	public string DescID;

	public bool SuitsGender(int gender)
	{
		return GenderFlag == 0 || (GenderFlag & (1 << gender)) != 0;
	}

	public string GetDesc()
	{
		return LocalizationManager.Instance.GetText(DescID);
	}
}
