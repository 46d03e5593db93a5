/*
 * Describes one conditional battle effect: it is loaded from JSON, decides whether it fires during
 * an action, applies its result and renders its description text. Convert fills the fields from a
 * JSON node. CheckCondition then gates firing through level, action type, per-type rules, cooldown
 * and either a trigger or a random roll. ApplyEffect starts the cooldown, writes the change into
 * the caster's per-target result data or onto the characters, and runs the action trigger last.
 * Both paths look up the same per-type AttackEffectConfig, and TempProbability and
 * TempEffectValue, when above zero, override the loaded values in rolls, amounts and text.
 */
using Custom;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Instances are mutable records; the public fields are set by Convert or by callers, while
/// UniqueID and the two temp values are only reachable through the constructor and the setters.
/// </summary>
public class AttackEffect
{
    public int ID;
    public AttackEffectType EffectType;                //移动特效类型
    public AttackEffectTriggerType TriggerType;        //触发时机类型
    public string Name;                                //名称
    public string Desc;                                        //描述
    public string ConditionTrigger;                    //条件触发器
    public string ActionTrigger;                       //动作触发器
    public string ModifierID;                          //施加的状态编号
    public int RequiredLevel;                          //解锁绝技等级要求
    public int Flag;                                   //标把
    /// <summary>
    /// Compared against UnityEngine.Random.value in CheckCondition, so 0.3 fires when the roll is
    /// at most 0.3, 1 or more always fires, and 0 or less skips the roll entirely.
    /// </summary>
    public float Probability;						   //几率
    public bool IsIndependentMultiplier;               //是否为独立乘区
    public EffectCooldownType CooldownType;                    //特效触发间隔类型
    /// <summary>
    /// With a Round cooldown the description prints Cooldown + 1, e.g. 2 prints as 3; ApplyEffect
    /// passes the raw value to SetEffectCooldown.
    /// </summary>
    public int Cooldown;                               //特效触发间隔
    public List<string> ChokeTexts;                    //瓶颈描述
    public List<string> EffectMsgList;                 //内容描述
    /// <summary>
    /// A bit mask of BattleActionResult flags; CheckCondition passes when the target's result
    /// shares any bit with it, and 0 disables that check.
    /// </summary>
    public BattleActionResult OptionalResult;          //攻击时机需求
    /// <summary>
    /// CheckCondition requires the caster's current action type to be in this list; a null or empty
    /// list makes that check fail.
    /// </summary>
    public List<BattleActionType> RequireAction;                 //行为需求
    public VariableValue EffectValue;                  //特效数值
    /// <summary>
    /// Evaluated on each application and clamped to 1..99999; when null, ApplyEffect uses one
    /// stack.
    /// </summary>
    public VariableValue ModifierStack;                //施加状态层数

    private float TempProbability = 0.0f;              //运行时修改的数据,如果存储 则搭配static使用(需求100%触发绝技调整)
    private float TempEffectValue = 0.0f;              //运行时修改的数据,如果存储 则搭配static使用（主线任务演示用）
    private int UniqueID;                              //全局唯一编号，用于判定特效cd
    
    public AttackEffect()
    {
        // Taken from a shared static counter, so every instance, including those built by Get and
        // Convert, gets a new number and keeps its own cooldown even when two effects share the
        // same ID.
        UniqueID = MartialSkillModel.NextEffectID++;
    }

    public static AttackEffect Get()
    {
        // Uses the first entry of the game data's sorted effect types, and sets the text fields
        // and the EffectValue string to empty rather than null.
        return new AttackEffect
        {
            EffectType = SingletonMonoBehaviour<MartialSkillModel>.Instance.mGameData.SortedAttackEffectTypes[0],
            EffectValue = new VariableValue() { value = string.Empty },
            Name = string.Empty,
            Desc = string.Empty,
        };
    }

    public static AttackEffect Convert(IJsonWrapper input)
    {
        // Each key is read only when present, so a missing key leaves the field at its default of
        // 0, null or false.
        AttackEffect data = new AttackEffect();

        if (input.TryGetData("ID", out IJsonWrapper node)) 
        {
            data.ID = node.GetInt();
        }

        if (input.TryGetData("Name", out node))
        {
            // A present but null node stores null here rather than an empty string.
            data.Name = node?.GetString();
        }

        if (input.TryGetData("Desc", out node))
        {
            data.Desc = node?.GetString();
        }

        if (input.TryGetData("EffectType", out node))
        {
            data.EffectType = (AttackEffectType)node.GetInt();
        }

        // An explicit TriggerType wins. Otherwise the boolean TriggerOnMoveStart picks OnMoveStart
        // or OnMoveCast, and with neither key the trigger defaults to OnMoveCast.
        if (input.TryGetData("TriggerType", out node))
        {
            data.TriggerType = (AttackEffectTriggerType)node.GetInt();
        }
        else if (input.TryGetData("TriggerOnMoveStart", out node))
        {
            if (node.GetBoolean())
            {
                data.TriggerType = AttackEffectTriggerType.OnMoveStart;
            }
            else
            {
                data.TriggerType = AttackEffectTriggerType.OnMoveCast;
            }
        }
        else
        {
            data.TriggerType = AttackEffectTriggerType.OnMoveCast;
        }

        if (input.TryGetData("ConditionTrigger", out node))
        {
            data.ConditionTrigger = node?.GetString();
        }

        if (input.TryGetData("ActionTrigger", out node))
        {
            data.ActionTrigger = node?.GetString();
        }

        if (input.TryGetData("ModifierID", out node))
        {
            data.ModifierID = node?.GetString();
        }

        if(input.TryGetData("IsIndependentMultiplier", out node))
        {
            data.IsIndependentMultiplier = node.GetBoolean();
        }

        if (input.TryGetData("RequiredLevel", out node))
        {
            data.RequiredLevel = node.GetInt();
        }

        if (input.TryGetData("Flag", out node))
        {
            data.Flag = node.GetInt();
        }

        if (input.TryGetData("Cooldown", out node))
        {
            data.Cooldown = node.GetInt();
        }

        // Cooldown is read above this, so the fallback can see it: a Cooldown of 3 with no
        // CooldownType becomes a Round cooldown, while 0 leaves the type at its default.
        if (input.TryGetData("CooldownType", out node))
        {
            data.CooldownType = (EffectCooldownType)node.GetInt();
        }
        else if(data.Cooldown > 0) //兼容旧版关联
        {
            data.CooldownType = EffectCooldownType.Round;
        }

        if (input.TryGetData("Probability", out node))
        {
            data.Probability = (float)node.GetDouble();
        }

        // A present key with a null node yields an empty list, while an absent key leaves
        // ChokeTexts null; GetChokeText checks for null.
        if (input.TryGetData("ChokeTexts", out node))
        {
            data.ChokeTexts = new List<string>();
            if (node != null)
            {
                foreach (IJsonWrapper sub in (IEnumerable)node)
                {
                    data.ChokeTexts.Add(sub.GetString());
                }
            }
        }

        if (input.TryGetData("EffectMsgList", out node))
        {
            data.EffectMsgList = new List<string>();
            if (node != null)
            {
                foreach (IJsonWrapper sub in (IEnumerable)node)
                {
                    data.EffectMsgList.Add(sub.GetString());
                }
            }
        }

        // Without OptionalResult, each integer of a RequireResult array is OR-ed into the mask, so
        // [1, 4] gives 5.
        if (input.TryGetData("OptionalResult", out node))
        {
            data.OptionalResult = (BattleActionResult)node.GetInt();
        }
        else if(input.TryGetData("RequireResult", out node) && node != null)
        {
            foreach (IJsonWrapper sub in (IEnumerable)node)
            {
                data.OptionalResult |= (BattleActionResult)sub.GetInt();
            }
        }

        // Unlike the text lists, a null node leaves RequireAction null, which CheckCondition
        // treats the same as an empty list.
        if (input.TryGetData("RequireAction", out node) && node != null)
        {
            data.RequireAction = new List<BattleActionType>();
            foreach (IJsonWrapper sub in (IEnumerable)node)
            {
                data.RequireAction.Add((BattleActionType)sub.GetInt());
            }
        }

        if (input.TryGetData("EffectValue", out node))
        {
            data.EffectValue = VariableValue.Convert(node);
        }
        
        if (input.TryGetData("ModifierStack", out node))
        {
            data.ModifierStack = VariableValue.Convert(node);
        }

        return data;
    }

    public void SetTempProbability(float value)
    {
        // Any value above zero replaces Probability in the CheckCondition roll and in the
        // [Probability] text; zero or less falls back to the loaded value.
        TempProbability = value;
    }

    public void SetTempEffectValue(float value)
    {
        // Any value above zero replaces the evaluated EffectValue in GetFloatEffectValue and
        // GetIntEffectValue; it is also the number the [EffectValue] tag prints.
        TempEffectValue = value;
    }

    public string GetChokeText(int choke)
    {
        // choke is 1-based: 1 reads index 0, while 0, negatives or values past the list end give
        // an empty string.
        if (ChokeTexts != null && choke > 0 && ChokeTexts.Count > choke - 1)
        {
            return ChokeTexts[choke - 1];
        }
        return string.Empty;
    }

    public void GetDesc(MartialSkillInfo martialInfo, int chokeLevel, List<string> texts)
    {
        // RequiredLevel 0 means always unlocked. Otherwise a lower chokeLevel wraps the formatted
        // text in a localized template that takes the required level as its first argument.
        if(RequiredLevel == 0 || chokeLevel >= RequiredLevel)
        {
            texts.Add(FormatDesc(Desc));
        }
        else
        {
            texts.Add(Singleton<LocalizationManager>.Instance.FormatTextID("1758", RequiredLevel.ToString(), FormatDesc(Desc)));
        }

        if(martialInfo.ChokepointInfos != null)
        {
            for(int i = 1; i <= martialInfo.ChokepointInfos.Count; ++i)
            {
                string text = GetChokeText(i);
                if(text.Length > 0)
                {
                    text = FormatDesc(text);
                    if (chokeLevel >= i)
                    {
                        texts.Add(Singleton<LocalizationManager>.Instance.Format("<color=#A4D2BA>·<indent=1em>突破瓶颈{0}：{1}</indent></color>", i.ToString(), text));
                    }
                    else
                    {
                        texts.Add(Singleton<LocalizationManager>.Instance.Format("<color=#808080>·<indent=1em>突破瓶颈{0}：{1}</indent></color>", i.ToString(), text));
                    }
                }
            }
        }
    }

    public string GetDesc(Modifier modifier)
    {
        // Passes the modifier as args[0], which only the [Custom] tag reads.
        return FormatDesc(Desc, modifier);
    }

    public string GetDesc(params object[] args)
    {
        // The args are read by [Custom] (args[0] as a Modifier) and by [RangePercent] (args[0] and
        // args[1] as boxed ints).
        return FormatDesc(Desc, args);
    }

    /// <summary>
    /// Matches [Type] or [Type=id], with any number of '=' between the parts. For example,
    /// [Modifier=abc_1] gives type Modifier and id abc_1, and [COOLDOWN] gives an empty id.
    /// </summary>
    private static readonly Regex formatRegex = new Regex(@"\[([A-Za-z]+)=*([A-Za-z0-9_-]*)\]");
    private string FormatDesc(string text, params object[] args)
    {
        MatchCollection matchs = formatRegex.Matches(text);
        // Text without tags is returned as is, without taking a builder from the pool.
        if(matchs.Count > 0)
        {
            StringBuilder sb = Util.GetStringBuilder();
            sb.Append(text);
            // Matches come from the original text, but replacements run on the builder.
            // StringBuilder.Replace swaps every occurrence, so a tag written twice is fully
            // replaced on its first match and the second match finds nothing. Tags of unknown
            // types stay in the text.
            foreach (Match match in matchs)
            {
                string all = match.Groups[0].Value;
                string type = match.Groups[1].Value;
                string id = match.Groups[2].Value;

                switch (type)
                {
                    case "Custom":
                        // Reads a named custom value from the modifier in args[0]; with no args
                        // the tag shows 0.
                        if(args.Length > 0)
                        {
                            Modifier modifier = args[0] as Modifier;
                            VariableValue value = modifier.GetCustomValue(id);
                            sb.Replace(all, value.ToString());
                        }
                        else
                        {
                            sb.Replace(all, "0");
                        }
                        break;
                    case "Modifier":
                        ModifierInfo modifierTypeInfo = SingletonMonoBehaviour<ModifierModel>.Instance.GetModifierInfoByID(id);
                        // Shows the referenced modifier's localized name in color, or removes the
                        // tag if the id is unknown.
                        if(modifierTypeInfo != null)
                        {
                            sb.Replace(all, Singleton<LocalizationManager>.Instance.Format("<color=#ff00a5>{0}</color>", modifierTypeInfo.GetText("Name")));
                        }
                        else
                        {
                            sb.Replace(all, string.Empty);
                        }
                        break;
                    case "ModifierDesc":
                        ModifierInfo modifierInfo = SingletonMonoBehaviour<ModifierModel>.Instance.GetModifierInfoByID(id);
                        if (modifierInfo != null)
                        {
                            string desc = modifierInfo.GetText("Desc");
                            // A non-empty modifier description is expanded by
                            // Util.FormatModifierDesc with a null second argument; an empty one is
                            // inserted unchanged.
                            if(!string.IsNullOrEmpty(desc))
                            {
                                desc = Util.FormatModifierDesc(desc, null);
                            }
                            sb.Replace(all, desc);
                        }
                        else
                        {
                            sb.Replace(all, string.Empty);
                        }
                        break;
                    case "State":
                        // A non-numeric or empty id leaves stateInt at 0, so state 0 is described.
                        int.TryParse(id, out int stateInt);
                        ModifierState state = (ModifierState)stateInt;
                        sb.Replace(all, SingletonMonoBehaviour<ModifierModel>.Instance.GetModifierStateDesc(state));
                        break;
                    case "DURATION":
                        // Only a Value-type EffectValue is printed, evaluated with a null context;
                        // for other types the tag is left in the text.
                        if(EffectValue != null && EffectValue.Type == VariableValueType.Value)
                        {
                            sb.Replace(all, EffectValue.GetValue(null).ToString());
                        }
                        break;
                    case "COOLDOWN":
                        // Round cooldowns print Cooldown + 1 through a localized template, e.g.
                        // Cooldown 1 prints 2; other cooldown types remove the tag.
                        if(CooldownType == EffectCooldownType.Round)
                        {
                            sb.Replace(all, Singleton<LocalizationManager>.Instance.FormatTextID("1837", (Cooldown + 1).ToString()));
                        }
                        else
                        {
                            sb.Replace(all, string.Empty);
                        }
                        break;
                    case "MODIFIER":
                        // Uses this effect's own ModifierID rather than the tag's id; an unknown
                        // modifier puts a null name inside the color tags.
                        ModifierInfo info = SingletonMonoBehaviour<ModifierModel>.Instance.GetModifierInfoByID(ModifierID);
                        string modifierName = Singleton<LocalizationManager>.Instance.Format("<color=#ff00a5>{0}</color>", info?.GetText("Name"));
                        sb.Replace(all, modifierName);
                        break;
                    case "Probability":
                        // Converts to a percent rounded up to two decimals: 0.12345 becomes
                        // 1234.5, is ceiled to 1235, then divided to 12.35.
                        float probabilityPercent = Mathf.CeilToInt((TempProbability > 0 ? TempProbability : Probability) * 10000) / 100f;
                        sb.Replace(all, probabilityPercent.ToString());
                        break;
                    case "EffectValue":
                        // 对于因子类型的显示百分比
                        AttackEffectConfig config = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetEffectConfig(EffectType);
                        // Factor values print as a percent, e.g. 0.25 gives 25. Other values print
                        // with two decimals rounded up, e.g. 2.125 gives 213 / 100 = 2.13. Both
                        // branches format TempEffectValue.
                        if (config.IsFactorValue)
                        {
                            float displayValue = Mathf.CeilToInt(TempEffectValue * 10000) / 100f;
                            sb.Replace(all, displayValue.ToString());
                        }
                        else
                        {
                            float displayValue = Mathf.CeilToInt(TempEffectValue * 100) / 100f;
                            sb.Replace(all, displayValue.ToString());
                        }
                        break;
                    case "RangePercent":
                        // Needs at least two args and prints them as a grey [first-second]% range,
                        // e.g. 10 and 30 give [10-30]%; otherwise the tag is removed.
                        if(args.Length > 1)
                        {
                            int first = (int)args[0];
                            int second = (int)args[1];
                            string range = Singleton<LocalizationManager>.Instance.Format("<color=#808080>[{0}-{1}]%</color>", first.ToString(), second.ToString());
                            sb.Replace(all, range);
                        }
                        else
                        {
                            sb.Replace(all, string.Empty);
                        }
                        break;
                }
            }

            // The string is copied out before the builder returns to the pool, because the builder
            // must not be used after RecycleStringBuiler.
            string newText = sb.ToString();
            Util.RecycleStringBuiler(sb);
            return newText;
        }
        else
        {
            return text;
        }
    }

    public string GetRandomHitDesc()
    {
        // A null list gives an empty string, which ApplyEffect treats as no battle text.
        if (EffectMsgList != null)
        {
            return EffectMsgList.GetRandomValue();
        }
        return string.Empty;
    }

    /// <summary>
    /// The checks run in a fixed order and the first failure returns false. The random roll or
    /// ConditionTrigger comes last, so it runs only after every fixed rule passes. A negative
    /// curChoke skips the level gate.
    /// </summary>
    public bool CheckCondition(Context context, int curChoke)
    {
        //绝技瓶颈限制
        if (curChoke >= 0 && curChoke < RequiredLevel)
        {
            return false;
        }

        BattleEntity self = context.GetObjectArg<BattleEntity>(ContextArgType.CasterBattleEntity);
        // The target may be null; configs with RequireTarget reject that case below.
        BattleEntity target = context.GetObjectArg<BattleEntity>(ContextArgType.TargetBattleEntity);
        // 基础战斗行为
        if(self.CurrentAction.ActionType == BattleActionType.CommonAction)
        {
            return false;
        }

        // The same config later limits which trigger times ApplyEffect accepts.
        AttackEffectConfig config = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetEffectConfig(EffectType);
        if(config.IsDamageActionRequired && !self.CurrentAction.AtkMoveInfo.IsDamageMove())
        {
            return false;
        }

        if(config.RequireTarget && target == null)
        {
            return false;
        }

        // The cooldown is kept on the caster under this instance's UniqueID and is started by
        // ApplyEffect.
        if(self.IsEffectOnCooldown(UniqueID))
        {
            return false;
        }

        bool result = true;
        // With a mask and a target, the check passes when the target's result shares any flag with
        // the mask, e.g. mask 5 passes on result 4 but fails on 2. Without a target the mask is
        // ignored.
        if(OptionalResult != 0 && target != null)
        {
            BattleActionResultData resultData = self.GetResultData(target.ID);
            result = ((resultData.Result & OptionalResult) > 0);
        }
        if(!result)
        {
            return false;
        }

        //行为类型
        bool require = false;
        // A null or empty RequireAction means no action type qualifies, so the effect cannot fire.
        if (RequireAction == null || RequireAction.Count == 0)
        {
            require = false;
        }
        else
        {
            foreach (BattleActionType actionType in RequireAction)
            {
                if (self.CurrentAction.ActionType == actionType)
                {
                    require = true;
                    break;
                }
            }
        }
        if (!require)
        {
            return false;
        }

        //特殊限制
        switch (EffectType)
        {
            // Combo needs a martial, single-move action with a move effect, no combo or chase
            // already running, and a caster without CannotCombo.
            case AttackEffectType.Combo:
                if (self.CurrentAction.ActionType != BattleActionType.Martial)
                {
                    return false;
                }
                else if(self.CurrentAction.AtkMoveInfo.MoveEffectType == MoveEffectType.None)
                {
                    return false;
                }
                else if (self.CurrentAction.MultiMove)
                {
                    return false;
                }
                else if (self.CurrentAction.IsComboEffecting || self.CurrentAction.IsChaseEffecting)
                {
                    return false;
                }
                else if (self.Chr.IsStateEffective(ModifierState.CannotCombo))
                {
                    return false;
                }
                break;
            case AttackEffectType.AdditionalAttack:
                // AdditionalAttack never fires on counterattacks. For martial actions the move
                // must have an effect, be single-move and belong to an attack skill type. Any
                // action is also rejected while a combo or chase runs, after a normal chase, when
                // a combo count is set, or under NoAdditionalAttack.
                if (self.CurrentAction.ActionType == BattleActionType.CounterAttack)
                {
                    return false;
                }
                else if (self.CurrentAction.ActionType == BattleActionType.Martial)
                {
                    if (self.CurrentAction.AtkMoveInfo.MoveEffectType == MoveEffectType.None)
                    {
                        return false;
                    }
                    else if (self.CurrentAction.MultiMove)
                    {
                        return false;
                    }
                    // 非攻击类招式不能触发
                    MartialSkillTypeInfo typeInfo = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetSkillTypeInfo(self.CurrentAction.AtkMoveInfo.SkillType);
                    if (!typeInfo.IsAttackType)
                    {
                        return false;
                    }
                }

                if (self.CurrentAction.IsComboEffecting || self.CurrentAction.IsChaseEffecting)
                {
                    return false;
                }
                else if(self.NormalChaseCount > 0)
                {
                    return false;
                }
                else if(self.CurrentAction.ComboCount > 0)
                {
                    return false;
                }
                else if(self.Chr.IsStateEffective(ModifierState.NoAdditionalAttack))
                {
                    return false;
                }
                break;
            case AttackEffectType.DamageWeapon:
                //需要装备武器
                bool hasWeapon = target.Chr.TryGetEquipItem((int)EquipmentPosition.Weapon, out ItemData weapon);
                if(!hasWeapon)
                {
                    return false;
                }
                ItemInfo weaponInfo;
                bool found = SingletonMonoBehaviour<ItemModel>.Instance.TryGetItemInfo(weapon.InfoID, out weaponInfo);
                if(!found)
                {
                    return false;
                }

                // 拳头类型武器不能触发破坏特效
                if (weaponInfo.SubType == 12)
                {
                    return false;
                }

                //带不可破坏属性的武器不能发生破坏
                if (weaponInfo.CheckAttributes(ItemInfoAttributes.NoDamaged))
                {
                    return false;
                }
                break;
            case AttackEffectType.ChangeDamageFactor:
            case AttackEffectType.EnhanceDamageConstant:
            case AttackEffectType.ChangeWaigongDamageFactor:
            case AttackEffectType.ChangeNeigongDamageFactor:
                // 必杀技不能触发修改最终伤害倍率的绝技
                if(self.CurrentAction.AtkMoveInfo.CheckEffectType(MoveEffectType.Special))
                {
                    return false;
                }
                break;
            case AttackEffectType.ChangeCriticalDamage:
            case AttackEffectType.LockCriticalDamage:
                // Fires only when this target's result is already flagged Critical.
                BattleActionResultData resultData = self.GetResultData(target.ID);
                if(resultData == null || !resultData.Result.CheckFlag(BattleActionResult.Critical))
                {
                    return false;
                }
                break;
            case AttackEffectType.CriticalAttack:
                // CriticalAttack needs criticals allowed by both the skill data and the move, no
                // CannotCrit on the caster, no AvoidCrit on the target and positive move damage.
                // MustBeCritical below drops only the AvoidCrit test.
                if(!self.CurrentAction.AtkMartialData.AllowCriticalHit())
                {
                    return false;
                }
                if(!self.CurrentAction.AtkMoveInfo.AllowCriticalHit())
                {
                    return false;
                }
                if(self.Chr.IsStateEffective(ModifierState.CannotCrit) || target.Chr.IsStateEffective(ModifierState.AvoidCrit))
                {
                    return false;
                }
                BattleActionResultData resultData1 = self.GetResultData(target.ID);
                if(resultData1.MoveDamage <= 0)
                {
                    return false;
                }
                break;
            case AttackEffectType.MustBeCritical:
                if (!self.CurrentAction.AtkMartialData.AllowCriticalHit())
                {
                    return false;
                }
                if (!self.CurrentAction.AtkMoveInfo.AllowCriticalHit())
                {
                    return false;
                }
                if (self.Chr.IsStateEffective(ModifierState.CannotCrit))
                {
                    return false;
                }
                BattleActionResultData resultData2 = self.GetResultData(target.ID);
                if (resultData2.MoveDamage <= 0)
                {
                    return false;
                }
                break;
            case AttackEffectType.IgnoreShield:
                //对方需要装备盾
                if(!target.Chr.HasShield())
                {
                    return false;
                }
                break;
        }

        // A ConditionTrigger replaces the probability roll completely, and its result is returned
        // as is.
        if (!string.IsNullOrEmpty(ConditionTrigger))
        {
            return SingletonMonoBehaviour<TriggerModel>.Instance.ExecuteIgnoreEvent(ConditionTrigger, false, context, false);
        }
        else
        {
            // Random.value lies in [0, 1], so 0.25 passes when the roll is at most 0.25. If
            // neither probability is above zero, the effect fires without a roll.
            if (TempProbability > 0)
            {
                return TempProbability - UnityEngine.Random.value >= 0;
            }
            else if (Probability > 0)
            {
                return Probability - UnityEngine.Random.value >= 0;
            }
        }

        return true;
    }

    private float GetFloatEffectValue(Context context, AttackEffectConfig config)
    {
        float value = 0;
        // TempEffectValue above zero bypasses EffectValue. After evaluating EffectValue, the
        // context cache is cleared so later evaluations start fresh.
        if (TempEffectValue > 0.0f)
        {
            value = TempEffectValue;
        }
        else if(EffectValue != null)
        {
            value = EffectValue.GetFloatValue(context);
            context.ClearCache();
        }
        // Clamped to the config range, e.g. 1.5 with MaxFloat 1 gives 1.
        value = Mathf.Clamp(value, config.MinFloat, config.MaxFloat);

        return value;
    }

    private int GetIntEffectValue(Context context, AttackEffectConfig config)
    {
        int value = 0;
        if (TempEffectValue > 0.0f)
        {
            // The cast truncates toward zero, e.g. 2.7 becomes 2.
            value = (int)TempEffectValue;
        }
        else if(EffectValue != null)
        {
            value = EffectValue.GetValue(context);
            context.ClearCache();
        }
        // Clamped to the config's integer range, e.g. 12 with MaxInt 10 gives 10.
        value = Mathf.Clamp(value, config.MinInt, config.MaxInt);
        return value;
    }

    public void ApplyEffect(BattleEntity self, BattleEntity target, Context context)
    {
        // The cooldown starts before the trigger-time check below, so it is set even when that
        // check stops the effect.
        self.SetEffectCooldown(UniqueID, CooldownType, true, Cooldown);

        //触发时机
        AttackEffectTriggerTypeFlag triggerTypeFlag = (AttackEffectTriggerTypeFlag)SingletonMonoBehaviour<MartialSkillModel>.Instance.mGameData.AttackEffectTriggerTypeFlagMap[(int)TriggerType];
        AttackEffectConfig config = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetEffectConfig(EffectType);
        if ((config.RequireAttackTriggerType & triggerTypeFlag) != triggerTypeFlag)
        {
            return;
        }

        BattleActionResultData battleActionResultData = null;
        // Without a target, several cases below apply to every entry in the caster's ResultMap
        // instead of to a single result.
        if (target != null)
        {
            battleActionResultData = self.GetResultData(target.ID);
        }

        string desc = GetRandomHitDesc();

        // Defaults to one stack, and an evaluated count of 0 or below still applies one.
        int stackLayer = 1;
        if(ModifierStack != null)
        {
            stackLayer = Mathf.Clamp(ModifierStack.GetValue(context), 1, 99999);
            context.ClearCache();
        }

        //特效效果
        switch (EffectType)
        {
            case AttackEffectType.ChangeDamageFactor:
                float factor = GetFloatEffectValue(context, config);
                if (battleActionResultData != null)
                {
                    // Independent factors become separate list entries, while the others are
                    // summed into one extra factor. Two 0.2 effects add 0.4 to the extra factor,
                    // or two list entries when independent.
                    if (IsIndependentMultiplier)
                    {
                        battleActionResultData.IndependentWaigongDamageFactors.Add(factor);
                        battleActionResultData.IndependentNeigongDamageFactors.Add(factor);
                    }
                    else
                    {
                        battleActionResultData.ExtraWaigongDamageFactor += factor;
                        battleActionResultData.ExtraNeigongDamageFactor += factor;
                    }
                }
                else
                {
                    // With no target, the same factor goes to every result the caster holds.
                    foreach(var pair in self.ResultMap)
                    {
                        if (IsIndependentMultiplier)
                        {
                            pair.Value.IndependentWaigongDamageFactors.Add(factor);
                            pair.Value.IndependentNeigongDamageFactors.Add(factor);
                        }
                        else
                        {
                            pair.Value.ExtraWaigongDamageFactor += factor;
                            pair.Value.ExtraNeigongDamageFactor += factor;
                        }
                    }
                }
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.ChangeCritRate:
                float extraCritRate = GetFloatEffectValue(context, config);
                if (battleActionResultData != null)
                {
                    battleActionResultData.ExtraCritRate += extraCritRate;
                }
                else
                {
                    foreach (var pair in self.ResultMap)
                    {
                        pair.Value.ExtraCritRate += extraCritRate;
                    }
                }
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.ChangeCriticalDamage:
                // This case and several below use the per-target result directly, so they expect a
                // target to be given.
                battleActionResultData.ExtraCriticalDamage += GetFloatEffectValue(context, config);
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.LockCriticalDamage:
                float criticalDamage = GetFloatEffectValue(context, config);
                battleActionResultData.LockedCriticalDamage = criticalDamage;
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.ChangeWaigongDamageFactor:
                float waigongFactor = GetFloatEffectValue(context, config);
                if (battleActionResultData != null)
                {
                    if(IsIndependentMultiplier)
                    {
                        battleActionResultData.IndependentWaigongDamageFactors.Add(waigongFactor);
                    }
                    else
                    {
                        battleActionResultData.ExtraWaigongDamageFactor += waigongFactor;
                    }
                }
                else
                {
                    foreach (var pair in self.ResultMap)
                    {
                        if(IsIndependentMultiplier)
                        {
                            pair.Value.IndependentWaigongDamageFactors.Add(waigongFactor);
                        }
                        else
                        {
                            pair.Value.ExtraWaigongDamageFactor += waigongFactor;
                        }
                    }
                }
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.ChangeNeigongDamageFactor:
                float neigongFactor = GetFloatEffectValue(context, config);
                if (battleActionResultData != null)
                {
                    if(IsIndependentMultiplier)
                    {
                        battleActionResultData.IndependentNeigongDamageFactors.Add(neigongFactor);
                    }
                    else
                    {
                        battleActionResultData.ExtraNeigongDamageFactor += neigongFactor;
                    }
                }
                else
                {
                    foreach (var pair in self.ResultMap)
                    {
                        if(IsIndependentMultiplier)
                        {
                            pair.Value.IndependentNeigongDamageFactors.Add(neigongFactor);
                        }
                        else
                        {
                            pair.Value.ExtraNeigongDamageFactor += neigongFactor;
                        }
                    }
                }
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.ReduceMP:
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                battleActionResultData.LostMP += GetIntEffectValue(context, config);
                break;
            case AttackEffectType.ReduceMPFactor:
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                // Lost MP is the factor times the target's max MP, rounded up, e.g. 0.125 of 800
                // adds 100.
                battleActionResultData.LostMP += Mathf.CeilToInt(GetFloatEffectValue(context, config) * target.Chr.GetMaxValue(CharacterPropertyType.MP));
                break;
            case AttackEffectType.AddModifier:
                PerformModifier performModifier = BattleManager.Instance.GetPerformModifier();
                performModifier.InfoID = ModifierID;
                // EffectValue gives the duration and ModifierStack the stack count. The modifier
                // is queued on the target's result rather than added now.
                performModifier.Duration = GetIntEffectValue(context, config);
                performModifier.Stack = stackLayer;
                battleActionResultData.PostTargetModifierList.Add(performModifier);
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.RemoveSelfModifier:
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                self.Chr.RemoveModifier(ModifierID, true);
                break;
            case AttackEffectType.Combo:
                // Combo clears pending additional attacks, and the combo count only rises. A value
                // of 2 against an existing 3 changes nothing and prints no text.
                self.CurrentAction.AdditionalAttackCountMap.Clear();
                int comboCount = GetIntEffectValue(context, config);
                if (comboCount > self.CurrentAction.ComboCount)
                {
                    self.CurrentAction.ComboCount = comboCount;
                    if (desc.Length > 0)
                    {
                        BattleManager.Instance.AppendBattleDescAfterHit(desc);
                    }
                }
                break;
            case AttackEffectType.AdditionalAttack:
                int additionalAttackCount = GetIntEffectValue(context, config);
                if (target != null)
                {
                    // For each target, the larger of the stored and new counts is kept, and a
                    // missing entry counts as 0. Without a target every action target is updated,
                    // and the text is printed once only if some count rose.
                    self.CurrentAction.AdditionalAttackCountMap.TryGetValue(target.ID, out int origin);
                    if (additionalAttackCount > origin)
                    {
                        self.CurrentAction.AdditionalAttackCountMap[target.ID] = additionalAttackCount;
                        if (desc.Length > 0)
                        {
                            BattleManager.Instance.AppendBattleDescAfterHit(desc);
                        }
                    }
                }
                else
                {
                    bool up = false;
                    foreach (var e in self.CurrentAction.Targets)
                    {
                        self.CurrentAction.AdditionalAttackCountMap.TryGetValue(e.ID, out int origin);
                        if (additionalAttackCount > origin)
                        {
                            self.CurrentAction.AdditionalAttackCountMap[e.ID] = additionalAttackCount;
                            up = true;
                        }
                    }
                    if (up)
                    {
                        if (desc.Length > 0)
                        {
                            BattleManager.Instance.AppendBattleDescAfterHit(desc);
                        }
                    }
                }
                break;
            case AttackEffectType.StealBuff:
                // StealBuff receives the count and the per-target result, which is null when no
                // target was given; the battle text is not used here.
                SingletonMonoBehaviour<MartialSkillModel>.Instance.StealBuff(self, target, GetIntEffectValue(context, config), battleActionResultData);
                break;
            case AttackEffectType.AddSelfModifier:
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                // Trigger type 0 or OnMoveOver adds the modifier to the caster immediately; other
                // trigger times queue it in the caster's PostModifierList.
                if(TriggerType == 0 || TriggerType == AttackEffectTriggerType.OnMoveOver)
                {
                    self.Chr.AddModifier(self.Chr.ID, ModifierID, self.CurrentTurn, GetIntEffectValue(context, config), stackLayer);
                }
                else
                {
                    PerformModifier pm = BattleManager.Instance.GetPerformModifier();
                    pm.InfoID = ModifierID;
                    pm.Duration = GetIntEffectValue(context, config);
                    pm.Stack = stackLayer;
                    self.PostModifierList.Add(pm);
                }
                break;
            case AttackEffectType.RecoverHP:
                // Heals the factor of max HP rounded up, e.g. 0.125 of 1000 HP gives 125.
                int hp = Mathf.CeilToInt(self.Chr.GetMaxValue(CharacterPropertyType.HP) * GetFloatEffectValue(context, config));
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                self.RestoreHP(hp, false, true);
                break;
            case AttackEffectType.RecoverMP:
                int mp = Mathf.CeilToInt(self.Chr.GetMaxValue(CharacterPropertyType.MP) * GetFloatEffectValue(context, config));
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                self.RestoreMP(mp, false, true);
                break;
            case AttackEffectType.EnhanceDamageConstant:
                if (battleActionResultData != null)
                {
                    battleActionResultData.ExtraDamage += GetIntEffectValue(context, config);
                }
                else
                {
                    // In the all-results branch the value is evaluated once per entry, clearing
                    // the context cache each time; the same holds for the three extra-damage cases
                    // below.
                    foreach(var pair in self.ResultMap)
                    {
                        pair.Value.ExtraDamage += GetIntEffectValue(context, config);
                    }
                }
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.ExtraWaigongDamage:
                if (battleActionResultData != null)
                {
                    battleActionResultData.ExtraWaigongDamage += GetIntEffectValue(context, config);
                }
                else
                {
                    foreach (var pair in self.ResultMap)
                    {
                        pair.Value.ExtraWaigongDamage += GetIntEffectValue(context, config);
                    }
                }
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.ExtraNeigongDamage:
                if (battleActionResultData != null)
                {
                    battleActionResultData.ExtraNeigongDamage += GetIntEffectValue(context, config);
                }
                else
                {
                    foreach (var pair in self.ResultMap)
                    {
                        pair.Value.ExtraNeigongDamage += GetIntEffectValue(context, config);
                    }
                }
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.ExtraSpecialDamage:
                if (battleActionResultData != null)
                {
                    battleActionResultData.ExtraSpecialDamage += GetIntEffectValue(context, config);
                }
                else
                {
                    foreach (var pair in self.ResultMap)
                    {
                        pair.Value.ExtraSpecialDamage += GetIntEffectValue(context, config);
                    }
                }
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.ExtraPoisonDamage:
                if (battleActionResultData != null)
                {
                    battleActionResultData.ExtraPoisonDamage += GetIntEffectValue(context, config);
                }
                else
                {
                    foreach (var pair in self.ResultMap)
                    {
                        pair.Value.ExtraPoisonDamage += GetIntEffectValue(context, config);
                    }
                }
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.PurgeSelfDebuff:
                // PurgeSelfDebuff and PurgeBuff both pass the count and the battle text to
                // PurgeModifier; they differ in whose modifiers are purged and in the boolean
                // flag.
                self.Chr.PurgeModifier(GetIntEffectValue(context, config), false, true, desc);
                break;
            case AttackEffectType.PurgeBuff:
                target.Chr.PurgeModifier(GetIntEffectValue(context, config), true, true, desc);
                break;
            case AttackEffectType.RecoverMPFromDamage:
                battleActionResultData.GainMPFactor += GetFloatEffectValue(context, config);
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.RecoverHPFromDamage:
                battleActionResultData.GainHPFactor += GetFloatEffectValue(context, config);
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.DamageWeapon:
                // 攻方武器硬度，不低于受攻方武器韧性*3则必然破损
                int attackHardness = 15;
                bool success = self.Chr.TryGetEquipItem((int)EquipmentPosition.Weapon, out ItemData attackWeapon);
                if (success)
                {
                    attackHardness = attackWeapon.GetProperty(ItemProperty.Hardness, true);
                }

                // 受攻方武器上限
                target.Chr.TryGetEquipItem((int)EquipmentPosition.Weapon, out ItemData beatWeapon);
                // The target's weapon is read without checking the result, relying on
                // CheckCondition having required a weapon.
                var (value, maxValue) = beatWeapon.GetDurability();
                int beatTenacity = beatWeapon.GetProperty(ItemProperty.Tenacity, true);
                // Hardness below three times the target's tenacity only wears durability by the
                // factor of its maximum, rounded up; otherwise the weapon breaks outright. For
                // example, hardness 20 against tenacity 10 (20 < 30) with max 100 and factor 0.25
                // loses 25, while hardness 30 breaks it.
                if (attackHardness < beatTenacity * 3)
                {
                    int subDurability = Mathf.CeilToInt(maxValue * GetFloatEffectValue(context, config));
                    value -= subDurability;
                }
                else
                {
                    value = 0;
                }

                // Durability at or below zero is stored as 0, and the weapon is recorded as broken
                // for the target.
                if (!(value > 0))
                {
                    value = 0;
                    BattleManager.Instance.RecordBrokentEquipment(target, beatWeapon);
                }

                beatWeapon.SetProperty(ItemProperty.Durability, value);

                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                //显示绝技名
                EventDispatcher.Broadcast<int, string>("Battle.ShowBesideFloatingText", self.ID, Util.SetTextColor("#00ffff", Name));
                break;
            case AttackEffectType.OneHitKill:
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                // Kills the target outright and credits the caster.
                target.Die(self.ID, false);
                //显示绝技名
                EventDispatcher.Broadcast<int, string>("Battle.ShowBesideFloatingText", self.ID, Util.SetTextColor("#00ffff", Name));
                break;
            case AttackEffectType.CriticalAttack:
                // An already critical hit is left alone and prints no text.
                if (battleActionResultData.Result.CheckFlag(BattleActionResult.Critical))
                {
                    break;
                }
                battleActionResultData.Result |= BattleActionResult.Critical;
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.MustBeCritical:
                if (battleActionResultData.Result.CheckFlag(BattleActionResult.Critical))
                {
                    break;
                }
                // Unlike CriticalAttack, this also sets ForceCrit on the result.
                battleActionResultData.ForceCrit = true;
                battleActionResultData.Result |= BattleActionResult.Critical;
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            case AttackEffectType.IgnoreDefence:
                float ignoreDefenceFactor = GetFloatEffectValue(context, config);
                // Keeps the largest ignore-defence factor among effects that fire on the same
                // result.
                if (ignoreDefenceFactor > battleActionResultData.IgnoreDefenceFactor)
                {
                    battleActionResultData.IgnoreDefenceFactor = ignoreDefenceFactor;
                }
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                EventDispatcher.Broadcast<int, string>("Battle.ShowBesideFloatingText", self.ID, Util.SetTextColor("#00ffff", Name));
                break;
            case AttackEffectType.IgnoreShield:
                battleActionResultData.IgnoreShield = true;
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                EventDispatcher.Broadcast<int, string>("Battle.ShowBesideFloatingText", self.ID, Util.SetTextColor("#00ffff", Name));
                break;
            case AttackEffectType.HitWithoutFail:
                if(battleActionResultData != null)
                {
                    // With no target, every result the caster holds is marked.
                    battleActionResultData.HitWithoutFail = true;
                }
                else
                {
                    foreach(var pair in self.ResultMap)
                    {
                        pair.Value.HitWithoutFail = true;
                    }
                }
                if(desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
            default:
                if (desc.Length > 0)
                {
                    BattleManager.Instance.AppendBattleDesc(desc);
                }
                break;
        }

        // Runs after the switch on the same context, then clears its cache; an early return on a
        // trigger-time mismatch skips it.
        var trigger = SingletonMonoBehaviour<TriggerModel>.Instance.GetTrigger(ActionTrigger);
        if (trigger != null)
        {
            SingletonMonoBehaviour<TriggerModel>.Instance.ExecuteAction(trigger, context);
            context.ClearCache();
        }
    }
}
