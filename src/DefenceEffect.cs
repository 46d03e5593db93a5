/*
 * Holds one defensive effect of a martial skill, loaded from JSON by Convert, and decides in
 * battle whether it fires and what it does. CheckCondition runs a fixed chain of gates: required
 * level, trigger count, cooldown, team, required action result, per-type state, then a condition
 * trigger or a probability roll. ApplyEffect records the trigger and cooldown under the instance's
 * UniqueID, then changes HP, MP, damage data, action results or modifiers, and finally runs
 * ActionTrigger. FormatDesc fills bracketed tags in text. The tags Probability and EffectValue
 * read TempProbability and TempEffectValue, which the Set methods store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Custom;
using LitJson;
using UnityEngine;

public class DefenceEffect
{
	public int ID;

	public DefenceEffectType EffectType;

	public DefenceEffectTriggerType TriggerType;

	public string Name;

	public string Desc;

	public string ConditionTrigger;

	public string ActionTrigger;

	public string ModifierID;

	public int RequiredLevel;

	public int Flag;

	public int Cooldown;

	public EffectCooldownType CooldownType;

	public int TriggerCount;

	public float Probability;

	public bool EffectiveForRealDamage;

	public BattleDamageType DamageType;

	public VariableValue EffectValue;
    
    public VariableValue ModifierStack;

    public List<string> ChokeTexts;

	public List<string> EffectMsgList;

    public BattleActionResult OptionalResult;

	/// <summary>
	/// Overrides Probability in CheckCondition and in the [Probability] tag whenever it is above
	/// zero.
	/// </summary>
	private float TempProbability;

	/// <summary>
	/// Overrides EffectValue in the value getters whenever it is above zero. It is also the only
	/// source for the [EffectValue] tag.
	/// </summary>
	private float TempEffectValue;

	/// <summary>
	/// Key for this instance's trigger counts and cooldowns on a BattleEntity. Two effects with the
	/// same configured ID still keep separate counters.
	/// </summary>
	private int UniqueID;

	public DefenceEffect()
	{
		// Each construction, including those made by Convert and Get, takes the next value of the
		// shared static counter.
		UniqueID = MartialSkillModel.NextEffectID++;
	}

	/// <summary>
	/// Builds a blank effect with the first sorted effect type and empty name, description and
	/// value. The other fields keep their default values.
	/// </summary>
	public static DefenceEffect Get ()
	{
		DefenceEffect effect = new DefenceEffect ();
		effect.EffectType = MartialSkillModel.Instance.mGameData.SortedDefenceEffectTypes [0];
		effect.EffectValue = new VariableValue ();
		effect.EffectValue.value = string.Empty;
		effect.Name = string.Empty;
		effect.Desc = string.Empty;
		return effect;
	}

	public int GetUniqueID ()
	{
		return this.UniqueID;
	}

	/// <summary>
	/// Reads each key only if present, so missing keys leave field defaults, apart from the two
	/// defaults chosen below. Cooldown is read before CooldownType because that default depends on
	/// it.
	/// </summary>
	public static DefenceEffect Convert (IJsonWrapper input)
	{
		DefenceEffect result = new DefenceEffect ();
		IJsonWrapper data;
		if (input.TryGetData ("ID", out data)) {
			result.ID = data.GetInt ();
		}
		if (input.TryGetData ("EffectType", out data)) {
			result.EffectType = (DefenceEffectType)data.GetInt ();
		}
		if (input.TryGetData ("TriggerType", out data)) {
			result.TriggerType = (DefenceEffectTriggerType)data.GetInt ();
		}
		if (input.TryGetData ("DamageType", out data)) {
			result.DamageType = (BattleDamageType)data.GetInt ();
		} else {
			// A missing DamageType falls back to Special rather than the enum's zero value.
			result.DamageType = BattleDamageType.Special;
		}
		if (input.TryGetData ("Name", out data)) {
			result.Name = data == null ? null : data.GetString ();
		}
		if (input.TryGetData ("Desc", out data)) {
			result.Desc = data == null ? null : data.GetString ();
		}
		if (input.TryGetData ("ConditionTrigger", out data)) {
			result.ConditionTrigger = data == null ? null : data.GetString ();
		}
		if (input.TryGetData ("ActionTrigger", out data)) {
			result.ActionTrigger = data == null ? null : data.GetString ();
		}
		if (input.TryGetData ("ModifierID", out data)) {
			result.ModifierID = data == null ? null : data.GetString ();
		}
		if (input.TryGetData ("RequiredLevel", out data)) {
			result.RequiredLevel = data.GetInt ();
		}
		if (input.TryGetData ("Flag", out data)) {
			result.Flag = data.GetInt ();
		}
		if (input.TryGetData ("Cooldown", out data)) {
			result.Cooldown = data.GetInt ();
		}
		if (input.TryGetData ("CooldownType", out data)) {
			result.CooldownType = (EffectCooldownType)data.GetInt ();
		} else if(result.Cooldown > 0) {
			result.CooldownType = EffectCooldownType.Round;
		}
		if (input.TryGetData ("TriggerCount", out data)) {
			result.TriggerCount = data.GetInt();
		}
		if (input.TryGetData ("Probability", out data)) {
			result.Probability = (float)data.GetDouble ();
		}
		if (input.TryGetData ("EffectiveForRealDamage", out data)) {
			result.EffectiveForRealDamage = data.GetBoolean ();
		}
		if (input.TryGetData ("EffectValue", out data)) {
			result.EffectValue = VariableValue.Convert (data);
		}
		if (input.TryGetData ("ModifierStack", out data))
		{
			result.ModifierStack = VariableValue.Convert(data);
		}
		if (input.TryGetData ("ChokeTexts", out data)) {
			result.ChokeTexts = new List<string> ();
			if (data != null) {
				foreach (IJsonWrapper _json in (IEnumerable)data) {
					result.ChokeTexts.Add (_json.GetString ());
				}
			}
		}
		if (input.TryGetData ("EffectMsgList", out data)) {
			result.EffectMsgList = new List<string> ();
			if (data != null) {
				foreach (IJsonWrapper _json in (IEnumerable)data) {
					result.EffectMsgList.Add (_json.GetString ());
				}
			}
		}
        // An explicit OptionalResult integer wins. Otherwise each entry of a RequireResult array
        // is OR-ed into the flags, so entries 2 and 4 give 6.
        if (input.TryGetData("OptionalResult", out data))
        {
            result.OptionalResult = (BattleActionResult)data.GetInt();
        }
        else if(input.TryGetData("RequireResult", out data))
        {
            if(data != null)
            {
                foreach(IJsonWrapper id in (IEnumerable)data)
                {
                    result.OptionalResult |= (BattleActionResult)id.GetInt();
                }
            }
        }
		return result;
	}

	public void SetTempProbability (float value)
	{
		this.TempProbability = value;
	}

	public void SetTempEffectValue(float value)
	{
		this.TempEffectValue = value;
	}

	/// <summary>
	/// Chokepoint numbers are 1-based: choke 1 reads ChokeTexts[0]. Zero, negative or out-of-range
	/// numbers give an empty string.
	/// </summary>
	public string GetChokeText (int choke)
	{
		if (ChokeTexts != null && choke > 0 && ChokeTexts.Count > choke-1) {
			return ChokeTexts [choke-1];
		}
		return string.Empty;
	}

	/// <summary>
	/// Appends lines to texts and returns nothing. The main description comes first, wrapped in a
	/// localized required-level message while chokeLevel is below RequiredLevel. A RequiredLevel of
	/// 0 means no lock.
	/// </summary>
	public void GetDesc (MartialSkillInfo martialInfo, int chokeLevel, List<string> texts)
	{
        if (RequiredLevel == 0 || chokeLevel >= RequiredLevel)
        {
            texts.Add(FormatDesc(Desc));
        }
        else
        {
            texts.Add(LocalizationManager.Instance.FormatTextID("1758",
                RequiredLevel.ToString(), FormatDesc(Desc)));
        }
		if (martialInfo.ChokepointInfos != null) {
			// Walks the skill's chokepoints from 1 to Count and skips ones with no text. Reached
			// chokepoints (chokeLevel >= i) get one color, the rest another.
			for (int i = 1; i <= martialInfo.ChokepointInfos.Count; i++) {
				string desc = this.GetChokeText (i);
				if (desc.Length > 0) {
					desc = FormatDesc (desc);
					if (chokeLevel >= i) {
						texts.Add (LocalizationManager.Instance.Format ("<color=#A4D2BA>·<indent=1em>突破瓶颈{0}：{1}</indent></color>", i.ToString (), desc));
					} else {
						texts.Add (LocalizationManager.Instance.Format ("<color=#808080>·<indent=1em>突破瓶颈{0}：{1}</indent></color>", i.ToString (), desc));
					}
				}
			}
		}
	}

	public string GetDesc (Modifier modifier)
	{
		return this.FormatDesc (Desc, modifier);
	}

	public string GetDesc (params object[] args)
	{
		return this.FormatDesc (Desc, args);
	}

	/// <summary>
	/// Matches tags such as [Name] or [Name=Value]. Group 1 is the letters before any '=' signs,
	/// group 2 the optional value made of letters, digits, '_' and '-'.
	/// </summary>
	static readonly Regex formatRegex = new Regex(@"\[([A-Za-z]+)=*([A-Za-z0-9_-]*)\]");

	/// <summary>
	/// Returns text unchanged when it has no tags. Otherwise it edits a pooled StringBuilder.
	/// Replace swaps every copy of a tag at once, so a repeated tag is filled by its first match.
	/// Tags of unknown type stay in the output.
	/// </summary>
	private string FormatDesc (string text, params object[] args)
	{
		var matches = formatRegex.Matches (text);
		if (matches.Count > 0) {
			var builder = Util.GetStringBuilder ();
			builder.Append (text);

			foreach (Match match in matches) {
				var str = match.Groups[0].Value;
				var type = match.Groups[1].Value;
				var value = match.Groups[2].Value;

				switch (type) {
				case "Custom":
					{
						// Only args[0] is consulted, cast to Modifier. With no args the tag
						// becomes "0".
						if (args.Length > 0) {
							var modifier = args [0] as Modifier;
							builder.Replace (str, modifier.GetCustomValue (value).ToString ());
						} else {
							builder.Replace (str, "0");
						}
						break;
					}
				case "Modifier":
					{
						var info = ModifierModel.Instance.GetModifierInfoByID (value);
						if (info != null) {
							builder.Replace (str, LocalizationManager.Instance.Format ("<color=#ff00a5>{0}</color>", info.GetText ("Name")));
						} else {
							builder.Replace (str, string.Empty);
						}
						break;
					}
				case "ModifierDesc":
					{
						var info = ModifierModel.Instance.GetModifierInfoByID(value);
						if (info != null)
						{
							var desc = info.GetText ("Desc");
							if (!string.IsNullOrEmpty(desc)) {
								desc = desc.FormatModifierDesc ();
							}
							builder.Replace (str, desc);
						} else {
							builder.Replace (str, string.Empty);
						}
						break;
					}
				case "State":
					{
						int stateType;
						// A value that fails to parse leaves stateType at 0.
						int.TryParse (value, out stateType);
						var state = (ModifierState)stateType;
						builder.Replace (str, ModifierModel.Instance.GetModifierStateDesc (state));
						break;
					}
				case "DURATION":
					{
						// Only a plain-value EffectValue is printed. Any other kind leaves the tag
						// in the text.
						if (this.EffectValue != null && this.EffectValue.Type == VariableValueType.Value) {
							builder.Replace (str, this.EffectValue.GetValue().ToString());
						}
						break;
					}
				case "COOLDOWN":
					{
						if (this.CooldownType== EffectCooldownType.Round) {
							// Shows Cooldown + 1 through a localized text, for example 3 for a
							// cooldown of 2. Other cooldown types remove the tag.
							builder.Replace (str, LocalizationManager.Instance.FormatTextID("1837",(this.Cooldown+1).ToString()));
						} else {
							builder.Replace (str, string.Empty);
						}
						break;
					}
				case "MODIFIER":
					{
						var info = ModifierModel.Instance.GetModifierInfoByID (this.ModifierID);
						var name = LocalizationManager.Instance.Format("<color=#ff00a5>{0}</color>", info?.GetText("Name"));
						builder.Replace (str, name);
						break;
					}
				case "Probability":
					{
						// Turns the chance into a percent rounded up to two decimals: 0.12345
						// gives CeilToInt(1234.5) = 1235, shown as 12.35.
						float p = Mathf.CeilToInt((this.TempProbability > 0 ? this.TempProbability : this.Probability) * 10000) / 100f;
						builder.Replace (str, p.ToString());
						break;
					}
				case "EffectValue":
					{
						var config = MartialSkillModel.Instance.GetEffectConfig (this.EffectType);
						// Factor values are shown as percents, like the probability. Plain values
						// are rounded up to two decimals: 3.141 gives 314.1, then 315, shown as
						// 3.15.
						if (config.IsFactorValue) {
							float p = Mathf.CeilToInt(this.TempEffectValue * 10000) / 100f;
							builder.Replace (str, p.ToString());
						} else {
							float p = Mathf.CeilToInt(this.TempEffectValue * 100) / 100f;
							builder.Replace (str, p.ToString());
						}
						break;
					}
				case "RangePercent":
					{
						if (args.Length > 1) {
							// args[0] and args[1] are unboxed as int, so callers must pass boxed
							// ints.
							var min = (int)args [0];
							var max = (int)args [1];
							var range = LocalizationManager.Instance.Format ("<color=#808080>[{0}-{1}]%</color>", min.ToString(), max.ToString());
							builder.Replace (str, range);
						} else {
							builder.Replace (str, string.Empty);
						}
						break;
					}
				}
			}

			var result = builder.ToString ();
			// The builder goes back to the pool only after ToString has copied its text.
			Util.RecycleStringBuiler (builder);
			return result;
		} else {
			return text;
		}
	}

	public string GetRandomDefenceDesc ()
	{
		if (this.EffectMsgList != null) {
			// Returns one random message, or empty when no list was loaded. ApplyEffect treats an
			// empty result as nothing to print.
			return this.EffectMsgList.GetRandomValue ();
		} else {
			return string.Empty;
		}
	}

	/// <summary>
	/// Cheap gates run first and each one returns false at once. Only when all pass does the
	/// condition trigger or random roll decide.
	/// </summary>
	public bool CheckCondition (Context context, int curChoke)
	{
		BattleEntity self = context.GetObjectArg<BattleEntity> (ContextArgType.TargetBattleEntity);
		// A negative curChoke skips the level gate entirely.
		if (curChoke >= 0 && curChoke < RequiredLevel) {
			return false;
		}

		int triggeredCount;
		// TriggerCount 0 means unlimited. With TriggerCount 2, the effect is blocked once the map
		// records 2 firings for this UniqueID.
		if (TriggerCount > 0 && self.EffectTriggeredMap.TryGetValue (UniqueID, out triggeredCount) && TriggerCount <= triggeredCount) {
			return false;
		}

		if (self.IsEffectOnCooldown (UniqueID)) {
			return false;
		}

        BattleEntity caster = context.GetObjectArg<BattleEntity>(ContextArgType.CasterBattleEntity);
        BattleActionResultData actionResult = context.GetObjectArg<BattleActionResultData>(ContextArgType.BattleActionResult);

        ReceivedDamageData damageData;
        // damageData may remain null; several effect types below reject that case.
        self.TryGetCurrentDamageData(out damageData);

		// Never fires when the caster is on the defender's own team.
		if (caster != null && self.Team == caster.Team) {
			return false;
		}

        bool resultMatches = false;
        // None means no required result. Otherwise the action result must share at least one flag
        // with OptionalResult, and a missing action result fails.
        if (OptionalResult == BattleActionResult.None)
        {
            resultMatches = true;
        } else if(actionResult != null)
        {
            resultMatches = (actionResult.Result & OptionalResult) > 0;
        }
        if (!resultMatches)
        {
            return false;
        }

        switch (EffectType) {
		case DefenceEffectType.StealMP:
			if (!self.IsAlive) {
				return false;
			}

			if (caster == null || caster.Team == self.Team) {
				return false;
			}

			int casterMP = caster.Chr.GetCurrentValue (CharacterPropertyType.MP);
			if (casterMP == 0) {
				return false;
			}
			break;
		case DefenceEffectType.CounterAttack:
			if (caster == null || !self.AllowCounterAttack (caster)) {
				return false;
			}
			break;
		case DefenceEffectType.IgnoreDistanceCounterAttack:
			if (caster == null || !self.AllowCounterAttack (caster, true)) {
				return false;
			}
			break;
		case DefenceEffectType.RecoverHP:
		case DefenceEffectType.RecoverMP:
			if (!self.IsAlive) {
				return false;
			}

			break;
		case DefenceEffectType.ChangeConstantDamage:

			// && binds tighter than ||, so Special damage is rejected only when
			// EffectiveForRealDamage is false, as in the percent case below.
			if (!self.IsAlive || damageData == null || damageData.DamageType == BattleDamageType.Special && !this.EffectiveForRealDamage) {
				return false;
			}
			break;
		case DefenceEffectType.ChangePercentDamage:
			// Unlike the constant case, zero incoming damage is rejected here.
			if (!self.IsAlive || damageData == null || damageData.Damage == 0 || (damageData.DamageType == BattleDamageType.Special && !this.EffectiveForRealDamage)) {
				return false;
			}
			break;
		case DefenceEffectType.RecoverHPByDamage:
		case DefenceEffectType.RecoverMPByDamage:
		case DefenceEffectType.DamageConvertToHeal:
		case DefenceEffectType.ReflectDamage:
			if (!self.IsAlive || damageData == null || damageData.Damage == 0) {
				return false;
			}

			break;
		case DefenceEffectType.Revive:
		case DefenceEffectType.Undead:
			// These types act only after the defender has died.
			if (self.IsAlive) {
				return false;
			}

			break;
		case DefenceEffectType.FatalDamageRedirection:
			{
				// Redirected damage can't be redirected again, which stops one redirection from
				// setting off another.
				if(damageData == null || damageData.DamageType == BattleDamageType.RedirectionDamage) {
					return false;
				}

				if (self.IsAlive) {
					return false;
				}

				// Needs a nonzero count from BattleManager for self's team, given self's ID, so
				// there is someone to take the damage.
				int aliveCount = BattleManager.Instance.GetAliveEntityCount (self.Team, self.ID);
				if (aliveCount == 0) {
					return false;
				}

			}
			break;
		case DefenceEffectType.FatalDamageInvalid:
			{
				if (self.IsAlive) {
					return false;
				}
			}
			break;
		case DefenceEffectType.AddModifier:
			{
				if (caster == null || caster.Team == self.Team) {
					return false;
				}
			}
			break;
		case DefenceEffectType.DoDamage:
			{
				if (caster == null || caster.Team == self.Team) {
					return false;
				}

				// Blocks this damage once DamageDepth is above 1, which limits how deep damage
				// dealt in response can nest.
				if (self.DamageDepth > 1) {
					return false;
				}
			}
			break;
		case DefenceEffectType.DoFactorDamage:
			{
				if (caster == null || caster.Team == self.Team || actionResult == null || actionResult.TotalDamage == 0) {
					return false;
				}

				if (self.DamageDepth > 1) {
					return false;
				}
			}
			break;
		case DefenceEffectType.Dodge:
			// A hit marked unavoidable can't be turned into a dodge.
			if(actionResult == null || actionResult.HitWithoutFail) {
				return false;
            }
            if (caster == null || !caster.CurrentAction.AtkMoveInfo.IsDamageMove())
            {
                return false;
            }
		    break;
		case DefenceEffectType.UnavoidableHit:
		case DefenceEffectType.ChangeDodge:
            if (caster == null || !caster.CurrentAction.AtkMoveInfo.IsDamageMove())
            {
                return false;
            }
            break;
		}


		// A condition trigger, when set, fully replaces the probability roll. Otherwise
		// TempProbability wins over Probability, and a chance of 0 or below always passes.
		if (!string.IsNullOrEmpty (this.ConditionTrigger)) {
			return TriggerModel.Instance.ExecuteIgnoreEvent (this.ConditionTrigger, false, context);
		} else if (this.TempProbability > 0) {
			// Passes when the roll is at most the chance: with 0.3, a roll of 0.25 passes and 0.4
			// fails.
			return (this.TempProbability - UnityEngine.Random.value >= 0);
		} else if (this.Probability > 0) {
			return (this.Probability - UnityEngine.Random.value >= 0);
		} else {
			return true;
		}
	}

	/// <summary>
	/// A positive TempEffectValue wins. Otherwise EffectValue is evaluated against context, whose
	/// cache is then cleared. The result is always clamped to the config's float range, and is 0
	/// before clamping when neither exists.
	/// </summary>
	private float GetFloatEffectValue (Context context, DefenceEffectConfig config)
	{
		float value = 0;
		if (this.TempEffectValue > 0) {
			value = this.TempEffectValue;
		} else if (this.EffectValue != null) {
			value = this.EffectValue.GetFloatValue (context);
			context.ClearCache ();
		}
		value = Mathf.Clamp (value, config.MinFloat, config.MaxFloat);
		return value;
	}

	/// <summary>
	/// Same precedence as the float version. The temp value is truncated toward zero and the result
	/// clamped to the config's int range.
	/// </summary>
	private int GetIntEffectValue (Context context, DefenceEffectConfig config)
	{
		int value = 0;
		if (this.TempEffectValue > 0) {
			value = (int)this.TempEffectValue;
		} else if (this.EffectValue != null) {
			value = this.EffectValue.GetValue (context);
			context.ClearCache ();
		}
		value = Mathf.Clamp (value, config.MinInt, config.MaxInt);
		return value;
	}

	/// <summary>
	/// Bookkeeping comes before the effect itself. The trigger count is bumped only when limited,
	/// and the cooldown is always written, even for a zero Cooldown.
	/// </summary>
	public void ApplyEffect (BattleEntity self, BattleEntity target, Context context)
	{
		if (this.TriggerCount > 0) {
			self.AddTriggeredCount (this);
		}

		self.SetEffectCooldown (UniqueID, this.CooldownType,false, this.Cooldown);

		var config = MartialSkillModel.Instance.GetEffectConfig (this.EffectType);
		var desc = this.GetRandomDefenceDesc ();

		int modifierCount = 1;
		if (this.ModifierStack != null) {
			// Stack size comes from the context when configured, clamped to between 1 and 99999.
			// Otherwise it is 1.
			modifierCount = Mathf.Clamp (this.ModifierStack.GetValue (context), 1, 99999);
			context.ClearCache ();
		}

		int damage = 0;
		ReceivedDamageData damageData;
		// damage stays 0 when the defender has no current damage data.
		if (self.TryGetCurrentDamageData (out damageData)) {
			damage = damageData.Damage;
		}

		switch (EffectType) {
		case DefenceEffectType.StealMP:
			int mp = this.GetIntEffectValue (context, config);

			int casterMP = target.Chr.GetCurrentValue (CharacterPropertyType.MP);
			// Steals no more than the target has: a value of 50 against 30 MP moves 30.
			if (mp > casterMP) {
				mp = casterMP;
			}
			if (desc.Length > 0) {
				BattleManager.Instance.AppendBattleDesc (target, self, desc);
			}
			target.ReduceMP (mp, true);
			self.RestoreMP (mp);
			break;
		case DefenceEffectType.CounterAttack:
		case DefenceEffectType.IgnoreDistanceCounterAttack:
			if (desc.Length > 0) {
				BattleManager.Instance.AppendBattleDescAfterHit(target, self, desc);
			}
			float ratio = this.GetFloatEffectValue (context, config);
			self.CounterAttack (target, ratio);
			break;
		case DefenceEffectType.AddModifier:
			{
				if (desc.Length > 0) {
					BattleManager.Instance.AppendBattleDesc (target, self, desc);
				}
				int value = this.GetIntEffectValue (context, config);
				target.Chr.AddModifier (self.Chr.ID, ModifierID, target.CurrentTurn, value, modifierCount);
			}
			break;
		case DefenceEffectType.AddSelfModifier:
		{
				if (desc.Length > 0) {
                    BattleManager.Instance.AppendBattleDesc(target, self, desc);
				}
				int value = this.GetIntEffectValue (context, config);
                self.Chr.AddModifier(self.Chr.ID, ModifierID, self.CurrentTurn, value, modifierCount);
            }
			break;
		case DefenceEffectType.RecoverHP:
			float hpPercent = this.GetFloatEffectValue (context, config);
			// Heals a fraction of max HP, rounded up: 0.25 of 1000 gives 250.
			int recoverHPValue = Mathf.CeilToInt (self.Chr.GetMaxValue (CharacterPropertyType.HP) * hpPercent);
			if (desc.Length > 0) {
				BattleManager.Instance.AppendBattleDesc (target, self, desc);
			}
			self.RestoreHP (recoverHPValue);
			break;
		case DefenceEffectType.RecoverMP:
			float mpPercent = this.GetFloatEffectValue (context, config);
			int recoverMPValue = Mathf.CeilToInt (self.Chr.GetMaxValue (CharacterPropertyType.MP) * mpPercent);
			if (desc.Length > 0) {
				BattleManager.Instance.AppendBattleDesc (target, self, desc);
			}
			self.RestoreMP (recoverMPValue);
			break;
		case DefenceEffectType.PurgeDebuff:
			int count = this.GetIntEffectValue (context, config);
			if (desc.Length > 0) {
				desc = BattleManager.Instance.FormatBattleDesc (target, self, desc);
			}
			// Any message is pre-formatted and handed to PurgeModifier instead of being appended
			// here.
			self.Chr.PurgeModifier (count, false, true, desc);
			break;
		case DefenceEffectType.Revive:
			// The same fraction sets both HP and MP after reviving. Modifiers are refreshed after
			// each stat change.
			float reviveHPPercentage = this.GetFloatEffectValue (context, config);
			self.Revive ();
            int maxHP = self.Chr.GetMaxValue(CharacterPropertyType.HP);
            int maxMP = self.Chr.GetMaxValue(CharacterPropertyType.MP);

			self.Chr.ChangeStatRawValue(CharacterPropertyType.HP, Mathf.CeilToInt(maxHP * reviveHPPercentage));
			self.Chr.UpdateModifierProperties(ModifierRefreshType.HPChanged);
            self.Chr.ChangeStatRawValue(CharacterPropertyType.MP, Mathf.CeilToInt(maxMP * reviveHPPercentage));
            self.Chr.UpdateModifierProperties(ModifierRefreshType.MPChanged);
            if (desc.Length > 0) {
                BattleManager.Instance.AppendBattleDesc(target, self, desc);
            }
			// A count of -1 is passed, with no message.
			self.Chr.PurgeModifier (-1, false);
			var entityView = BattleManager.Instance.GetEntityViewByID (self.ID);
			NativeFX healFX;
			EditableAssetsManager.GetNativeFX ("Heal.prefab", out healFX);

			BattleManager.Instance.PlayNativeEffectOnEntity (entityView.AnimPlayer, healFX, BattleEffectPosition.SelfBottomSlot, 2);

            var genericEntityReviveContext = ContextModel.Instance.GetContext();
            genericEntityReviveContext.SetObjectArg(ContextArgType.TriggerBattleEntity, self);
            TriggerModel.Instance.TriggerEvent(CustomFunctionType.GenericEntityRevive, genericEntityReviveContext);
            // The pooled context is recycled only after the revive event has been triggered with
            // it.
            ContextModel.Instance.Recycle(genericEntityReviveContext);

			break;
		case DefenceEffectType.Undead:
			{
				if (desc.Length > 0) {
					BattleManager.Instance.AppendBattleDesc (target, self, desc);
				}
				int value = this.GetIntEffectValue (context, config);
				// Adds the "buff-undead" modifier first, then revives.
				self.Chr.AddModifier (self.Chr.ID, "buff-undead", self.CurrentTurn, value);

				self.Revive ();
			}
			break;
		case DefenceEffectType.DoDamage:
			{
				if (desc.Length > 0) {
					BattleManager.Instance.AppendBattleDesc (target, self, desc);
				}
				int value = this.GetIntEffectValue (context, config);
				target.ReceiveDamage (self, value, this.DamageType, InjuryModel.Instance.mGameData.NeishangID, DamageSourceType.Effect);
			}
			break;
		case DefenceEffectType.DoFactorDamage:
			{
				var resultData = target.GetResultData (self.ID);
				float value = this.GetFloatEffectValue (context, config);
				// Scales the total damage this target dealt to self by the factor, rounded up: 120
				// × 0.5 gives 60.
				int damageValue = Mathf.CeilToInt (resultData.TotalDamage * value);
				if (desc.Length > 0) {
					BattleManager.Instance.AppendBattleDesc (target, self, desc);
				}
				target.ReceiveDamage (self, damageValue, this.DamageType, InjuryModel.Instance.mGameData.NeishangID, DamageSourceType.Effect);
			}
			break;
		case DefenceEffectType.DamageConvertToHeal:
			if (desc.Length > 0) {
				BattleManager.Instance.AppendBattleDesc (target, self, desc);
			}
			// Heals by the full incoming damage, then sets that damage to zero.
			self.RestoreHP (damage);
			damageData.Damage = 0;
			break;
		case DefenceEffectType.RecoverHPByDamage:
			float recoverPercent = this.GetFloatEffectValue (context, config);
			int recoverValue = Mathf.CeilToInt (damage * recoverPercent);
			if (desc.Length > 0) {
				BattleManager.Instance.AppendBattleDesc (target, self, desc);
			}
			self.RestoreHP (recoverValue);
			break;
		case DefenceEffectType.RecoverMPByDamage:
			float mpRecoverPercent = this.GetFloatEffectValue (context, config);
			int mpRecoverValue = Mathf.CeilToInt (damage * mpRecoverPercent);
			if (desc.Length > 0) {
				BattleManager.Instance.AppendBattleDesc (target, self, desc);
			}
			self.RestoreMP (mpRecoverValue);
			break;
		case DefenceEffectType.FatalDamageRedirection:
			{
				var aliveShield = BattleManager.Instance.GetMaxHPAliveEntity (self.Team, self.ID);
				if (aliveShield != null) {
					self.Revive();
					// Revived HP is raised to at least AliveHP before the original damage goes to
					// the chosen teammate.
					if (self.Chr.GetCurrentValue(CharacterPropertyType.HP) < self.AliveHP)
                    {
                        self.Chr.SetStatRawValue(CharacterPropertyType.HP, self.AliveHP);
                    }
					if (desc.Length > 0) {
						BattleManager.Instance.AppendBattleDesc (target, self, desc);
					}
					aliveShield.ReceiveDamage (self, damage, BattleDamageType.RedirectionDamage, damageData.InjuryID, DamageSourceType.Effect);
					EventDispatcher.Broadcast<int, string> ("Battle.ShowBesideFloatingText", self.ID, Custom.Util.SetTextColor ("#00ffff", this.Name));
				}
			}
			break;
		case DefenceEffectType.FatalDamageInvalid:
			{
				self.Revive ();
                if (self.Chr.GetCurrentValue(CharacterPropertyType.HP) < self.AliveHP)
                {
                    self.Chr.SetStatRawValue(CharacterPropertyType.HP, self.AliveHP);
                }
                if (desc.Length > 0) {
					BattleManager.Instance.AppendBattleDesc (target, self, desc);
				}
				// While an entity is acting, the blocked damage is added as battle text on self.
				// Otherwise the message is appended straight away.
				if (BattleManager.Instance.IsEntityActing) {
					self.AddBattleTextValue (BattleTextType.InvalidFatalDmg, damage);
				} else {
					var info = BattleModel.Instance.GetBattleTextInfo (BattleTextType.InvalidFatalDmg);
					BattleManager.Instance.AppendBattleDesc (info.GetBattleMsg (self.Chr.GetName (), damage));
				}
				EventDispatcher.Broadcast<int, string> ("Battle.ShowBesideFloatingText", self.ID, Custom.Util.SetTextColor ("#00ffff", this.Name));
			}
			break;
		case DefenceEffectType.ChangePercentDamage:
			{
				float percent = this.GetFloatEffectValue (context, config);
				// Scales the damage down, rounded up: 100 with 0.3 gives 70.
				damageData.Damage = Mathf.CeilToInt (damage * (1 - percent));
				if (desc.Length > 0) {
					BattleManager.Instance.AppendBattleDesc (target, self, desc);
				}
			}
			break;
		case DefenceEffectType.ChangeConstantDamage:
			{
				int value = this.GetIntEffectValue (context, config);
				// A value of 0 changes nothing and prints no message. A negative value raises the
				// damage.
				if (value != 0) {
					damageData.Damage = damage - value;
					if (desc.Length > 0) {
						BattleManager.Instance.AppendBattleDesc (target, self, desc);
					}
				}
			}
			break;
		case DefenceEffectType.Dodge:
			var actionResult = target.GetResultData (self.ID);
			// If the result already has the dodge flag, nothing more happens, not even a message.
			// Otherwise the result becomes exactly Dodge, replacing any other flags.
			if (actionResult.Result.CheckFlag (BattleActionResult.Dodge)) {
				break;
			}
			actionResult.Result = BattleActionResult.Dodge;
			if (desc.Length > 0) {
				BattleManager.Instance.AppendBattleDesc (target, self, desc);
			}
			break;
		case DefenceEffectType.ChangeDodge:
			{
				float dodge = this.GetFloatEffectValue (context, config);
				var resultData = target.GetResultData (self.ID);
				resultData.ExtraDodge += dodge;
				if (desc.Length > 0) {
					BattleManager.Instance.AppendBattleDesc (target, self, desc);
				}
			}
			break;
		case DefenceEffectType.UnavoidableHit:
			{
				var resultData = target.GetResultData (self.ID);
				resultData.HitWithoutFail = true;
				if (desc.Length > 0) {
					BattleManager.Instance.AppendBattleDesc (target, self, desc);
				}
			}
			break;
		case DefenceEffectType.ReflectDamage:
			if (target == null) {
				break;
			}
			float percentage = this.GetFloatEffectValue (context, config);
			int injuryValue;
			// Damage that is not Special, or an effect that also counts for Special damage, has
			// its incoming damage cut. Otherwise incoming damage is left alone. Either way the
			// amount sent back is damage minus CeilToInt(damage × (1 − percentage)): 100 with 0.25
			// sends 25.
			if (damageData.DamageType != BattleDamageType.Special || this.EffectiveForRealDamage) {
				damageData.Damage = Mathf.CeilToInt (damage * (1 - percentage));
				injuryValue = damage - damageData.Damage;
				if (injuryValue == 0) {
					break;
				}
			} else {
				int fixedDamage = Mathf.CeilToInt (damage * (1 - percentage));
				injuryValue = damage - fixedDamage;
				if (injuryValue == 0) {
					break;
				}
			}

			if (desc.Length > 0) {
				BattleManager.Instance.AppendBattleDesc (target, self, desc);
			}
			target.ReceiveDamage (self, injuryValue, this.DamageType, damageData.InjuryID, DamageSourceType.Effect);
			break;
		case DefenceEffectType.DamageLimit:
			if (target == null) {
				break;
			}
			float fixedInjuryRatio = this.GetFloatEffectValue (context, config);
			// Only ever lowers InjuryRatio, never raises it.
			if (fixedInjuryRatio < self.InjuryRatio) {
				self.InjuryRatio = fixedInjuryRatio;
			}
			if (desc.Length > 0) {
				BattleManager.Instance.AppendBattleDesc (target, self, desc);
			}
			break;
		default:
			if (desc.Length > 0) {
				BattleManager.Instance.AppendBattleDesc (target, self, desc);
			}
			break;
		}

        // Runs after the switch for every type, including cases that left early with break.
        var trigger = TriggerModel.Instance.GetTrigger(ActionTrigger);
        if (trigger != null){
            TriggerModel.Instance.ExecuteAction(trigger,context);
        }
	}
}
