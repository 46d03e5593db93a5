using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A character in battle: team, place on the grid, life, current action and its results, effect
/// cooldowns and trigger counts, and the damage it is taking now.
/// </summary>
public class BattleEntity
{
	public int ID;
	public int Team;
	public Character Chr;
	public Vector2Int Position;
	public bool IsAlive = true;
	public int KillerID = -1;
	public int CurrentTurn;
	/// <summary>
	/// The HP an entity has at least when brought back to life.
	/// </summary>
	public int AliveHP = 1;
	/// <summary>
	/// How many damage steps are running into this entity, one inside the other.
	/// </summary>
	public int DamageDepth;
	public int NormalChaseCount;
	/// <summary>
	/// The share of max HP that one hit may take at most.
	/// </summary>
	public float InjuryRatio { get; set; } = 1;
	public BattleAction CurrentAction;
	/// <summary>
	/// Effect UniqueID to how many times the effect has fired.
	/// </summary>
	public Dictionary<int, int> EffectTriggeredMap = new Dictionary<int, int>();
	/// <summary>
	/// Target entity ID to the result of the current action against it.
	/// </summary>
	public Dictionary<int, BattleActionResultData> ResultMap = new Dictionary<int, BattleActionResultData>();
	/// <summary>
	/// Modifiers to put on this entity once its move is over.
	/// </summary>
	public List<PerformModifier> PostModifierList = new List<PerformModifier>();
	/// <summary>
	/// Counter attacks asked for, each a target and the share of a normal attack's damage.
	/// </summary>
	public List<KeyValuePair<BattleEntity, float>> CounterAttackList = new List<KeyValuePair<BattleEntity, float>>();
	/// <summary>
	/// Values of battle texts held back while an entity acts.
	/// </summary>
	public Dictionary<BattleTextType, int> BattleTextValueMap = new Dictionary<BattleTextType, int>();

	/// <summary>
	/// Effect UniqueID to the rounds its cooldown still lasts.
	/// </summary>
	private readonly Dictionary<int, int> mEffectCooldownMap = new Dictionary<int, int>();

	/// <summary>
	/// The damage this entity is taking now, set by the battle while the damage is worked out.
	/// </summary>
	public ReceivedDamageData CurrentDamageData;

	public bool IsEffectOnCooldown(int uniqueID)
	{
		return mEffectCooldownMap.TryGetValue(uniqueID, out int rounds) && rounds > 0;
	}

	/// <summary>
	/// Starts an effect's cooldown of that many rounds; an effect without a cooldown type has none.
	/// </summary>
	public void SetEffectCooldown(int uniqueID, EffectCooldownType cooldownType, bool isAttackEffect, int cooldown)
	{
		if (cooldownType == EffectCooldownType.Round && cooldown > 0)
			mEffectCooldownMap[uniqueID] = cooldown;
	}

	public void AddTriggeredCount(DefenceEffect effect)
	{
		EffectTriggeredMap.TryGetValue(effect.GetUniqueID(), out int count);
		EffectTriggeredMap[effect.GetUniqueID()] = count + 1;
	}

	/// <summary>
	/// The current action's result against a target, made on first use.
	/// </summary>
	public BattleActionResultData GetResultData(int targetID)
	{
		if (!ResultMap.TryGetValue(targetID, out var data))
			ResultMap[targetID] = data = new BattleActionResultData();
		return data;
	}

	public bool TryGetCurrentDamageData(out ReceivedDamageData damageData)
	{
		damageData = CurrentDamageData;
		return damageData != null;
	}

	/// <summary>
	/// Takes damage: at most InjuryRatio of max HP, off the current HP; at 0 HP the entity dies.
	/// While it runs, the damage is this entity's current damage data.
	/// </summary>
	public void ReceiveDamage(BattleEntity source, int damage, BattleDamageType damageType, string injuryID, DamageSourceType sourceType)
	{
		var outer = CurrentDamageData;
		CurrentDamageData = new ReceivedDamageData { Damage = damage, DamageType = damageType, InjuryID = injuryID };
		++DamageDepth;
		int value = Mathf.Min(CurrentDamageData.Damage, Mathf.CeilToInt(Chr.GetMaxValue(CharacterPropertyType.HP) * InjuryRatio));
		if (value > 0 && IsAlive)
		{
			Chr.ChangeStatRawValue(CharacterPropertyType.HP, -value);
			Chr.UpdateModifierProperties(ModifierRefreshType.HPChanged);
			if (Chr.GetCurrentValue(CharacterPropertyType.HP) <= 0)
				Die(source == null ? -1 : source.ID, false);
		}
		--DamageDepth;
		CurrentDamageData = outer;
	}

	/// <summary>
	/// Restores HP up to the maximum; a dead entity gets none unless canRevive.
	/// </summary>
	public void RestoreHP(int value, bool canRevive = false, bool refresh = true)
	{
		if (!IsAlive && !canRevive)
			return;
		Chr.ChangeStatRawValue(CharacterPropertyType.HP, value);
		if (refresh)
			Chr.UpdateModifierProperties(ModifierRefreshType.HPChanged);
	}

	public void RestoreMP(int value, bool canRevive = false, bool refresh = true)
	{
		if (!IsAlive && !canRevive)
			return;
		Chr.ChangeStatRawValue(CharacterPropertyType.MP, value);
		if (refresh)
			Chr.UpdateModifierProperties(ModifierRefreshType.MPChanged);
	}

	public void ReduceMP(int value, bool refresh)
	{
		Chr.ChangeStatRawValue(CharacterPropertyType.MP, -value);
		if (refresh)
			Chr.UpdateModifierProperties(ModifierRefreshType.MPChanged);
	}

	/// <summary>
	/// Dies at the hand of killerID (-1: none); with keepHP the HP is left as it is, else set to 0.
	/// </summary>
	public void Die(int killerID, bool keepHP)
	{
		IsAlive = false;
		KillerID = killerID;
		if (!keepHP)
			Chr.SetStatRawValue(CharacterPropertyType.HP, 0);
	}

	public void Revive()
	{
		IsAlive = true;
		KillerID = -1;
	}

	/// <summary>
	/// Whether this entity may hit back at caster: both alive, on other teams, not against a counter
	/// attack, and next to each other unless ignoreDistance.
	/// </summary>
	public bool AllowCounterAttack(BattleEntity caster, bool ignoreDistance = false)
	{
		if (!IsAlive || !caster.IsAlive || caster.Team == Team)
			return false;
		if (caster.CurrentAction != null && caster.CurrentAction.ActionType == BattleActionType.CounterAttack)
			return false;
		return ignoreDistance || Mathf.Abs(caster.Position.x - Position.x) + Mathf.Abs(caster.Position.y - Position.y) <= 1;
	}

	/// <summary>
	/// Asks for a counter attack on target with ratio of a normal attack's damage; the battle runs
	/// it once the current action is over.
	/// </summary>
	public void CounterAttack(BattleEntity target, float ratio)
	{
		CounterAttackList.Add(new KeyValuePair<BattleEntity, float>(target, ratio));
	}

	public void AddBattleTextValue(BattleTextType type, int value)
	{
		BattleTextValueMap.TryGetValue(type, out int sum);
		BattleTextValueMap[type] = sum + value;
	}

	/// <summary>
	/// The MP a move of a skill costs this entity now: the move's MPCost times the base mana cost,
	/// raised by the MP cost factor (in %) and scaled by the skill grade's factor; truncated.
	/// </summary>
	public int GetFinalMPCost(string martialID, MartialMoveInfo moveInfo)
	{
		var model = SingletonMonoBehaviour<MartialSkillModel>.Instance;
		float cost = moveInfo.GetFloatProperty(MartialMoveProperty.MPCost) * Chr.GetCurrentValue(CharacterPropertyType.BaseManaCost);
		cost *= (1 + Chr.GetCurrentValue(CharacterPropertyType.MPCostFactor) * 0.01f) * model.mGameData.MPCostFactorTable[model.GetMartialSkillInfo(martialID).Grade];
		return (int)cost;
	}
}
