/*
 * Manages the modifiers on one unit, whose character Init stores as the owner, and keeps maps from
 * template IDs to instance IDs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理单位上的修改器
/// </summary>
public class ModifierManager
{
	private Character Owner;
	public void Init(Character owner)
	{
		Owner = owner;
	}

	public void ApplyModifier(Modifier modifier, bool isAura, BattleActionResultData resultData)
	{
	}

	//根据模板为key，实例为value存储Buff实例
	Dictionary<string, HashSet<int>> templateToInstances = new Dictionary<string, HashSet<int>>();
	List<int> instanceIDList = new List<int>();
}
