/*
 * Holds a battlefield terrain effect in three parts: the shared template, the per-cell instance
 * placed on the battle grid, and data for spawning a delayed visual effect. Templates keep their
 * triggers keyed by the integer value of a TerrainEffectEvent, and get their name and description
 * text from BattleModel language data looked up by the template ID. When an event fires on an
 * instance, the instance finds its template again through BattleModel, filters the entity by team
 * relative to its owner, runs the matching trigger and counts successes until BattleManager is
 * told to remove it. The instance's per-mod custom values are what "Custom" placeholders in the
 * template's formatted description read back.
 */
using System.Collections.Generic;
using Custom;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 战场特效效果模板，定义特效的视觉表现和触发器
/// </summary>
public class TerrainEffectTemplate
{
    /// <summary>
    /// 效果唯一标识符，包含模块ID和局部ID
    /// </summary>
    public CompoundKey ID;

    /// <summary>
    /// 效果分类目录
    /// </summary>
    public string Catalog;

    /// <summary>
    /// 是否允许外部创建此类型的效果实例
    /// </summary>
    public bool AllowExternalCreation;

    /// <summary>
    /// 是否为原生特效
    /// </summary>
    public bool IsNativeFX;

    /// <summary>
    /// 视觉特效名称
    /// </summary>
    public string VisualEffectName;

    /// <summary>
    /// 最大触发次数，0表示无限制
    /// </summary>
    public int MaxTriggerCount;

    /// <summary>
    /// 作用的战斗队伍类型
    /// </summary>
    public BattleTeamFilter EffectedTeamType;

    /// <summary>
    /// 触发器映射表，使用TerrainEffectEvent作为key
    /// </summary>
    public Dictionary<int, Trigger> TriggerMap;

    /// <summary>
    /// 设置语言数据
    /// </summary>
    /// <param name="languageData"></param>
    public void SetLanguageData(LanguageData languageData)
    {
        // For each trigger, finds or creates the child language entry keyed by that trigger's ID
        // and hands it to the trigger. Two triggers with the same ID under different events share
        // one entry.
        foreach (var trigger in TriggerMap)
        {
            if (!languageData.ChildMap.TryGetValue(trigger.Value.ID, out var triggerLanguageData))
            {
                triggerLanguageData = new LanguageData
                {
                    ID = trigger.Value.ID,
                    Type = (int)LanguageType.ModifierTerrainEffect,
                    Map = new Dictionary<string, string>()
                };
                // Stores the new entry in the parent's ChildMap so later calls reuse it instead of
                // creating a second one.
                languageData.ChildMap[trigger.Value.ID] = triggerLanguageData;
            }
            trigger.Value.SetLanguageData(triggerLanguageData);
        }
    }

    public void SetName(string name)
    {
        // Name and description use the "Name" and "Desc" keys of the same language entry, which
        // BattleModel resolves from this template's ID on every call.
        LanguageData languageData = SingletonMonoBehaviour<BattleModel>.Instance.GetTerrainEffectLanguageData(this.ID);
        languageData.SetText("Name", name);
    }

    public string GetName()
    {
        LanguageData languageData = SingletonMonoBehaviour<BattleModel>.Instance.GetTerrainEffectLanguageData(this.ID);
        return languageData.GetText("Name");
    }

    public void SetDesc(string desc)
    {
        LanguageData languageData = SingletonMonoBehaviour<BattleModel>.Instance.GetTerrainEffectLanguageData(this.ID);
        languageData.SetText("Desc", desc);
    }

    public string GetDesc()
    {
        LanguageData languageData = SingletonMonoBehaviour<BattleModel>.Instance.GetTerrainEffectLanguageData(this.ID);
        return languageData.GetText("Desc");
    }


    /// <summary>
    /// 获取格式化后的描述
    /// </summary>
    /// <param name="effectInstance"></param>
    /// <returns></returns>
    public string GetFormatDesc(TerrainEffectInstance? effectInstance)
    {
        // Variables are substituted before the placeholder scan, so placeholders produced by
        // variable substitution are also expanded.
        string desc = GetDesc();
        desc = Util.ReplaceVariable(desc);
        // Matches are taken from the fixed desc string, not from the builder, so replacement text
        // is never scanned again for placeholders. Group 0 is the whole placeholder, group 1 its
        // kind and group 2 its argument.
        var matches = Util.CustomValueRegex.Matches(desc);
        if (matches.Count > 0)
        {
            var sb = Util.GetStringBuilder();
            sb.Append(desc);
            foreach (System.Text.RegularExpressions.Match match in matches)
            {
                var placeholder = match.Groups[0].Value;
                var kind = match.Groups[1].Value;
                var argument = match.Groups[2].Value;

                // StringBuilder.Replace swaps every occurrence, so a placeholder that appears
                // twice is handled on its first match and later matches find nothing left to
                // replace. Unknown kinds fall to default and stay in the text as written.
                switch (kind)
                {
                    case "Modifier":
                        var data = SingletonMonoBehaviour<ModifierModel>.Instance.GetModifierInfoByID(argument);
                        if (data != null)
                        {
                            var name = data.GetText("Name");
                            // The modifier's name is shown wrapped in a colour rich-text tag. An
                            // unknown modifier ID removes the placeholder entirely.
                            var replace = Singleton<LocalizationManager>.Instance.Format("<color=#ff00a5>{0}</color>", name);
                            sb.Replace(placeholder, replace);
                        }
                        else
                        {
                            sb.Replace(placeholder, string.Empty);
                        }
                        break;
                    case "ModifierDesc":
                        var modifierInfo = SingletonMonoBehaviour<ModifierModel>.Instance.GetModifierInfoByID(argument);
                        if (modifierInfo != null)
                        {
                            var modifierInfoDesc = modifierInfo.GetText("Desc");
                            if (!string.IsNullOrEmpty(modifierInfoDesc))
                            {
                                // The modifier description is formatted without a modifier
                                // instance, and an empty description is put in as it is.
                                modifierInfoDesc = Util.FormatModifierDesc(modifierInfoDesc, null);
                            }
                            sb.Replace(placeholder, modifierInfoDesc);
                            break;
                        }
                        else
                        {
                            sb.Replace(placeholder, string.Empty);
                        }
                        break;
                    case "State":
                        var stateInt = 0;
                        // If the argument does not parse, TryParse leaves stateInt at 0, so "abc"
                        // shows the description of the state whose value is 0.
                        int.TryParse(argument, out stateInt);
                        ModifierState state = (ModifierState)stateInt;
                        sb.Replace(placeholder, SingletonMonoBehaviour<ModifierModel>.Instance.GetModifierStateDesc(state));
                        break;
                    case "Custom":
                        if (effectInstance != null)
                        {
                            // Reads the value under this template's ModID and prints it through
                            // the int getter, so a stored 2.7 shows as "2". With no instance, the
                            // placeholder reads "0".
                            sb.Replace(placeholder, effectInstance.GetCustomValue(ID.ModID, argument).ToString());
                        }
                        else
                        {
                            sb.Replace(placeholder, "0");
                        }
                        break;
                    default:
                        break;
                }
            }
            // The result is taken before the builder goes back to the pool, because a recycled
            // builder can be reused and cleared by other code.
            var result = sb.ToString();
            Util.RecycleStringBuiler(sb);
            return result;
        }
        else
        {
            return desc;
        }
    }

    /// <summary>
    /// 是否需要修复
    /// </summary>
    [NonSerializedProperty] public bool NeedFix { get; private set; }

    /// <summary>
    /// 验证触发器
    /// 如果不通过，返回false，并且设置NeedFix为true
    /// 通过则返回true，NeedFix为false
    /// </summary>
    /// <returns></returns>
    public bool ValidateTriggers()
    {
        // A template with no triggers counts as valid and clears NeedFix.
        if (TriggerMap == null || TriggerMap.Count == 0)
        {
            NeedFix = false;
            return true;
        }

        // Stops at the first trigger that fails validation, so NeedFix reflects only whether some
        // trigger failed, not which ones.
        foreach (var trigger in TriggerMap)
        {
            if (!trigger.Value.Validate())
            {
                NeedFix = true;
                return false;
            }
        }
        NeedFix = false;
        return true;
    }

}

/// <summary>
/// 战场单元格特效，存在与战场单元格上的特效
/// </summary>
public class TerrainEffectInstance
{
    /// <summary>
    /// 效果实例唯一ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 效果模板ID
    /// </summary>
    public CompoundKey TemplateID;

    /// <summary>
    /// 所属单位/灵脉
    /// </summary>
    public int OwnerID;

    /// <summary>
    /// 所在格子ID
    /// </summary>
    public int CellID;

    /// <summary>
    /// 已触发次数
    /// </summary>
    public int TriggeredCount;

    /// <summary>
    /// 持续时间（回合数，0表示永久）
    /// </summary>
    public int Duration;

    /// <summary>
    /// 结束回合
    /// </summary>
    public int EndTurn;

    /// <summary>
    /// 是否受时间限制
    /// </summary>
    public bool IsTimeLimited;

    /// <summary>
    /// 关联的原生特效对象，无则为null
    /// </summary>
    public GameObject NativeEffectObj;

    /// <summary>
    /// 关联的自定义特效对象，无则为null
    /// </summary>
    public EditableFXPlayer? CustomEffectPlayer;

    /// <summary>
    /// 触发特效事件
    /// </summary>
    /// <param name="effectEvent"></param>
    public void TriggerEvent(TerrainEffectEvent effectEvent, BattleEntity entity, Context context)
    {
        // If the template has been removed from BattleModel, or was never registered there, the
        // event does nothing.
        if (!SingletonMonoBehaviour<BattleModel>.Instance.TryGetTerrainEffectTemplate(this.TemplateID, out var template))
        {
            return;
        }

        // Triggers are looked up by the event's integer value, matching how TriggerMap is keyed.
        // An event with no trigger is ignored.
        if (template.TriggerMap == null || !template.TriggerMap.TryGetValue((int)effectEvent, out var trigger))
        {
            return;
        }
        BattleEntity owner = BattleManager.Instance.GetEntityByID(this.OwnerID);
        // Only Enemy and Teammate filter anything. Any other filter value lets every entity
        // through. With no owning unit on the field, neither filter lets anyone through.
        switch (template.EffectedTeamType)
        {
            case BattleTeamFilter.Enemy:
                if (owner == null || entity.Team == owner.Team)
                {
                    return;
                }
                break;
            case BattleTeamFilter.Teammate:
                if (owner == null || !(entity.Team == owner.Team))
                {
                    return;
                }
                break;
        }
        // Only a trigger that reports it ran counts toward TriggeredCount. Failed executions never
        // use up charges.
        bool isTriggered = SingletonMonoBehaviour<TriggerModel>.Instance.ExecuteIgnoreEvent(trigger, context);
        if (isTriggered)
        {
            TriggeredCount++;
            // A MaxTriggerCount of zero or less means unlimited. With a maximum of 3, the third
            // successful trigger removes this instance from the battle by its ID.
            if (template.MaxTriggerCount > 0 && TriggeredCount >= template.MaxTriggerCount)
            {
                BattleManager.Instance.RemoveTerrainEffectInstanceById(ID);
            }
        }
    }


    /// <summary>
    /// 保存自定义值
    /// </summary>
    public Dictionary<ulong, Dictionary<string, float>>? CustomValues;
    /// <summary>
    /// The int overload stores into the same float map as the float overload, so both getters read
    /// values written by either one. Empty or null keys are silently ignored.
    /// </summary>
    public void SetCustomValue(ulong modId, string key, int value)
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        // The outer map is created only on the first write, so instances that never store custom
        // values keep CustomValues null.
        CustomValues ??= new Dictionary<ulong, Dictionary<string, float>>();
        if (!CustomValues.TryGetValue(modId, out var customValues))
        {
            customValues = new Dictionary<string, float>();
            CustomValues[modId] = customValues;
        }
        customValues[key] = value;
    }

    public void SetCustomValue(ulong modId, string key, float value)
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        CustomValues ??= new Dictionary<ulong, Dictionary<string, float>>();
        if (!CustomValues.TryGetValue(modId, out var customValues))
        {
            customValues = new Dictionary<string, float>();
            CustomValues[modId] = customValues;
        }
        customValues[key] = value;
    }

    /// <summary>
    /// Casting to int truncates toward zero, so 2.7 reads as 2 and -1.5 as -1. A missing mod or key
    /// returns 0, which can't be told apart from a stored 0.
    /// </summary>
    public int GetCustomValue(ulong modId, string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return 0;
        }
        if (CustomValues == null)
        {
            return 0;
        }
        if (CustomValues.TryGetValue(modId, out var customValues) && customValues.TryGetValue(key, out var value))
        {
            return (int)value;
        }
        return 0;
    }

    /// <summary>
    /// Returns the stored float unchanged, with the same 0 fallback for empty keys, a null map or
    /// missing entries.
    /// </summary>
    public float GetCustomFloatValue(ulong modId, string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return 0f;
        }
        if (CustomValues == null)
        {
            return 0f;
        }
        if (CustomValues.TryGetValue(modId, out var customValues) && customValues.TryGetValue(key, out var value))
        {
            return value;
        }
        return 0f;
    }

}

/// <summary>
/// 延迟特效生成数据结构
/// </summary>
public class DelayedEffectSpawnData
{
    /// <summary>
    /// 触发效果ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 是否为原生特效
    /// </summary>
    public bool IsNativeEffect;

    /// <summary>
    /// 延迟时间（秒）
    /// </summary>
    public float Delay;

    /// <summary>
    /// 特效持续时间（秒，0表示永久）
    /// </summary>
    public float Duration;

    /// <summary>
    /// 是否绑定到实体
    /// </summary>
    public bool SpawnOnEntity;

    /// <summary>
    /// 绑定目标ID
    /// </summary>
    public int SpawnTargetID;

    /// <summary>
    /// 效果资源名称
    /// </summary>
    public string EffectName;

    /// <summary>
    /// 特效挂载位置
    /// </summary>
    public BattleEffectPosition Position;

    /// <summary>
    /// Picks one of four paths: native or custom effect, played either on an entity or at a grid
    /// cell's position. The entity paths quietly stop if the target entity no longer exists. Only
    /// the native paths pass Duration on, and every path passes this ID along as the trigger ID.
    /// </summary>
    public void Spawn()
    {
        if (this.IsNativeEffect)
        {
            if (this.SpawnOnEntity)
            {
                BattleEntity entity = BattleManager.Instance.GetEntityByID(this.SpawnTargetID);
                if (entity == null)
                {
                    return;
                }
                EditableAssetsManager.GetNativeFX(this.EffectName, out NativeFX nativeFX);
                // The view is fetched with the ID of the entity just found, and the effect is
                // attached to that view's animation player at the chosen Position.
                BattleEntityView entityView = BattleManager.Instance.GetEntityViewByID(entity.ID);
                BattleManager.Instance.PlayNativeEffectOnEntityByTrigger(this.ID, entityView.AnimPlayer, nativeFX, Position, this.Duration);
            }
            else
            {
                EditableAssetsManager.GetNativeFX(this.EffectName, out NativeFX nativeFX);
                // In the cell case, SpawnTargetID is read as a grid cell ID, and the effect is
                // placed at that cell's transform position.
                BattleManager.Instance.mGrid.TryGetCell(this.SpawnTargetID, out BattleGridCell targetCell);
                BattleManager.Instance.PlayNativeEffectAtPointByTrigger(this.ID, nativeFX, targetCell.transform.position, this.Duration);
            }
        }
        else
        {
            if (this.SpawnOnEntity)
            {
                BattleEntity entity = BattleManager.Instance.GetEntityByID(this.SpawnTargetID);
                if (entity == null)
                {
                    return;
                }
                EditableAssetsManager.GetFX(this.EffectName, out FXData customFX);
                BattleEntityView entityView = BattleManager.Instance.GetEntityViewByID(entity.ID);
                BattleManager.Instance.PlayCustomEffectOnEntityByTrigger(this.ID, entityView.AnimPlayer, customFX, Position);
            }
            else
            {
                EditableAssetsManager.GetFX(this.EffectName, out FXData customFX);
                BattleManager.Instance.mGrid.TryGetCell(this.SpawnTargetID, out BattleGridCell targetCell);
                BattleManager.Instance.PlayCustomEffectAtPointByTrigger(this.ID, customFX, targetCell.transform.position);
            }
        }
    }
}

/// <summary>
/// 阵法模板，包含阵法的基本信息
/// </summary>
public class ZhenFaData
{
    /// <summary>
    /// 阵法ID
    /// </summary>
    public string ID;

    /// <summary>
    /// 所属队伍
    /// </summary>
    public int Team;

    /// <summary>
    /// 阵法包含的实体ID列表
    /// </summary>
    public List<int> EntityIDList;

    /// <summary>
    /// 是否需要更新标记
    /// </summary>
    public bool UpdateMark;
}

/// <summary>
/// 镜像模板，包含镜像单位的数据
/// </summary>
public class MirrorImageData
{
    /// <summary>
    /// 目标实体ID（被镜像的单位）
    /// </summary>
    public int TargetID;

    /// <summary>
    /// 是否复制知识
    /// </summary>
    public bool CopyKnowledge;

    /// <summary>
    /// 镜像单位装备的标记（0为没装备，1为装备）
    /// </summary>
    public int EquipFlag;

    /// <summary>
    /// 是否状态替换
    /// </summary>
    public bool AutoSet;
}
