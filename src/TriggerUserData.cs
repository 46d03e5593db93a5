/*
 * Holds per-user trigger state as public fields: switch flags, named variable data, nested per-id
 * variable maps, dynamic and delayed triggers, flag and value maps, and id counters. Several maps
 * are marked Obsolete but remain in the type beside the newer maps.
 */
using System;
using System.Collections.Generic;

public class TriggerUserData
{
    public Dictionary<string, bool> TriggerSwitchMap;

    [Obsolete]
    public Dictionary<string, int> VariableMap;

    /// <summary>
    /// 触发器变量的数据
    /// </summary>
    public Dictionary<string, TriggerVariableData> TriggerVariableMap;

    /// <summary>
    /// 角色触发器变量的数据
    /// </summary>
    [Obsolete]
    public Dictionary<int, Dictionary<string, TriggerVariableData>> CharacterTriggerVariableMap;

    /// <summary>
    /// 物品触发器变量的数据
    /// </summary>
    [Obsolete]
    public Dictionary<int, Dictionary<string, TriggerVariableData>> ItemTriggerVariableMap;

    /// <summary>
    /// 天赋触发器变量的数据
    /// </summary>
    [Obsolete]
    public Dictionary<int, Dictionary<string, TriggerVariableData>> ModifierTriggerVariableMap;

    /// <summary>
    /// 内部触发器变量的数据
    /// </summary>
    public List<Dictionary<int, Dictionary<string, TriggerVariableData>>> InnerVariableMaps;

    /// <summary>
    /// Dynamic triggers keyed by an int id.
    /// </summary>
    public Dictionary<int, DynamicTrigger> DynamicTriggerMap;

    [Obsolete]
    public Dictionary<int, Dictionary<string, bool>> CharacterFlagMap;

    /// <summary>
    /// Outer map keyed by int, inner map from name to int value; the bool-valued map above is
    /// marked Obsolete.
    /// </summary>
    public Dictionary<int, Dictionary<string, int>> CharacterFlagValueMap;
    public Dictionary<string, Dictionary<string, bool>> EntityFlagMap;
    public Dictionary<string, Dictionary<string, int>> EntityCustomValueMap;
    public Dictionary<string, int> CountdownFlagMap;
    public string LastCreatedEntityID;
    /// <summary>
    /// These counters and last-created ids are plain ints with no logic in this type; any increment
    /// happens outside it.
    /// </summary>
    public int NextDelayTriggerID;
    public int NextDynamicTriggerID;
    public int LastCreateDelayTriggerID;
    public int LastDynamicTriggerID;
    public List<DelayTrigger> DelayTriggers;
}
