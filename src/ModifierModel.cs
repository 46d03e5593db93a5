/*
 * Data containers for modifiers: group entries, a user's active modifiers keyed by int ID, and
 * game data holding the next-ID counter, groups and state infos.
 */
using System.Collections.Generic;
using Formula;

public class ModifierGroup
{
	public string ID;
	public string Name;
}

public class ModifierUserData
{
	public Dictionary<int, Modifier> ModifierMap;
	public int CurModifierID = -1;
	public Dictionary<string, float> GuTimeMap;
}

public class ModifierModGameData
{
	public List<ModifierGroup> ModifierGroups;
}

public class ModifierGameData : BaseGameData
{
	public int NextID;
	public List<ModifierGroup> ModifierGroups;
	public Dictionary<string, string> StaticModifierIDMap;
	/// <summary>
	/// 标注需开启功能的Modifier
	/// </summary>
	public List<string> ModifierTriggerEventList;
	/// <summary>
	/// 数值形式打开关闭Modifier状态效果
	/// </summary>
	public Dictionary<int, ModifierStateInfo> ModifierStateInfoMap;
	/// <summary>
	/// 新式的HasModifierID
	/// </summary>
	public List<string> GuList;
}
