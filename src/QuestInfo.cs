/*
 * A quest definition with stages by number and a flat text table; lookups fall back rather than
 * fail.
 */
using System.Collections.Generic;

public class QuestInfo
{
	public string ID;

	public Dictionary<int, QuestStageInfo> QuestStageMap;

	/// <summary>
	/// The quest's texts: "Name", and per stage "&lt;stage&gt;_&lt;key&gt;".
	/// </summary>
	public Dictionary<string, string> TextMap = new Dictionary<string, string>();

	public string GetName()
	{
		return TextMap.TryGetValue("Name", out var text) ? text : ID;
	}

	public QuestStageInfo GetStage(int stage)
	{
		if (QuestStageMap != null && QuestStageMap.TryGetValue(stage, out var info))
			return info;
		return null;
	}

	public string GetStageText(int stage, string key)
	{
		// For example, stage 2 with key "Desc" looks up "2_Desc".
		return TextMap.TryGetValue(stage + "_" + key, out var text) ? text : string.Empty;
	}
}
