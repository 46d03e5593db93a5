using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The running battle: its entities and their views, the battle log, and the equipment broken in it.
/// </summary>
public class BattleManager : SingletonMonoBehaviour<BattleManager>
{
	public List<BattleEntity> EntityList = new List<BattleEntity>();

	public Dictionary<int, BattleEntityView> EntityViewMap = new Dictionary<int, BattleEntityView>();

	/// <summary>
	/// The entity whose action is being worked out, or null between actions.
	/// </summary>
	public BattleEntity ActingEntity;

	public List<string> BattleDescList = new List<string>();

	/// <summary>
	/// Log lines that follow the current hit.
	/// </summary>
	public List<string> AfterHitDescList = new List<string>();

	public List<KeyValuePair<int, ItemData>> BrokenEquipmentList = new List<KeyValuePair<int, ItemData>>();

	/// <summary>
	/// The terrain effects placed on the battlefield's cells.
	/// </summary>
	public List<TerrainEffectInstance> TerrainEffectList = new List<TerrainEffectInstance>();

	public BattleGrid mGrid = new BattleGrid();

	/// <summary>
	/// The visual effects played for triggers: the trigger's ID and the effect's name.
	/// </summary>
	public List<KeyValuePair<int, string>> TriggerEffectList = new List<KeyValuePair<int, string>>();

	public bool IsEntityActing
	{
		get { return ActingEntity != null; }
	}

	public int CurrentEntityID
	{
		get { return ActingEntity != null ? ActingEntity.ID : -1; }
	}

	/// <summary>
	/// The battle set up by MapModel.SetBattle, or null when none is.
	/// </summary>
	public BattleSetting Setting;

	/// <summary>
	/// Sets up a battle. False while another one is set up.
	/// </summary>
	public bool SetBattle(BattleSetting setting)
	{
		if (Setting != null)
			return false;
		Setting = setting;
		BattleDescList.Clear();
		return true;
	}

	public void SetBattleNoEscape(bool noEscape)
	{
		Setting.NoEscape = noEscape;
	}

	public void SetBattleNoDeath(bool noDeath)
	{
		Setting.NoDeath = noDeath;
	}

	/// <summary>
	/// True when the character fights in the battle set up.
	/// </summary>
	public bool IsBattleEntity(int chrID)
	{
		return Setting != null && (Setting.EnemyIDList.Contains(chrID) || Setting.AssistantIDList.Contains(chrID) || EntityList.Exists(e => e.Chr.ID == chrID));
	}

	public void AppendBattleDesc(string desc)
	{
		BattleDescList.Add(desc);
	}

	public void AppendBattleDesc(BattleEntity from, BattleEntity to, string desc)
	{
		AppendBattleDesc(FormatBattleDesc(from, to, desc));
	}

	public void AppendBattleDescAfterHit(string desc)
	{
		AfterHitDescList.Add(desc);
	}

	public void AppendBattleDescAfterHit(BattleEntity from, BattleEntity to, string desc)
	{
		AppendBattleDescAfterHit(FormatBattleDesc(from, to, desc));
	}

	/// <summary>
	/// Puts the names in: {0} is from's, {1} is to's.
	/// </summary>
	public string FormatBattleDesc(BattleEntity from, BattleEntity to, string desc)
	{
		return Singleton<LocalizationManager>.Instance.Format(desc, from?.Chr.GetName(), to?.Chr.GetName());
	}

	public PerformModifier GetPerformModifier()
	{
		return new PerformModifier();
	}

	public void RecordBrokentEquipment(BattleEntity entity, ItemData item)
	{
		BrokenEquipmentList.Add(new KeyValuePair<int, ItemData>(entity.ID, item));
	}

	public BattleEntity GetEntityByID(int id)
	{
		return EntityList.Find(e => e.ID == id);
	}

	public BattleEntityView GetEntityViewByID(int id)
	{
		return EntityViewMap.TryGetValue(id, out var view) ? view : null;
	}

	/// <summary>
	/// The living entities of a team other than exceptID.
	/// </summary>
	public int GetAliveEntityCount(int team, int exceptID)
	{
		return EntityList.FindAll(e => e.Team == team && e.ID != exceptID && e.IsAlive).Count;
	}

	/// <summary>
	/// The living entity of a team, other than exceptID, with the most HP; null when there is none.
	/// </summary>
	public BattleEntity GetMaxHPAliveEntity(int team, int exceptID)
	{
		BattleEntity result = null;
		foreach (var entity in EntityList)
		{
			if (entity.Team != team || entity.ID == exceptID || !entity.IsAlive)
				continue;
			if (result == null || entity.Chr.GetCurrentValue(CharacterPropertyType.HP) > result.Chr.GetCurrentValue(CharacterPropertyType.HP))
				result = entity;
		}
		return result;
	}

	/// <summary>
	/// Shows a visual effect on an entity's figure for duration seconds. Visual only: the stand-in
	/// engine draws nothing.
	/// </summary>
	public void PlayNativeEffectOnEntity(GameObject animPlayer, NativeFX fx, BattleEffectPosition position, float duration)
	{
	}

	public BattleEntity GetEntityByChrID(int chrID)
	{
		return EntityList.Find(e => e.Chr != null && e.Chr.ID == chrID);
	}

	public void RemoveTerrainEffectInstanceById(int id)
	{
		TerrainEffectList.RemoveAll(e => e.ID == id);
	}

	public void PlayNativeEffectOnEntityByTrigger(int triggerID, GameObject animPlayer, NativeFX fx, BattleEffectPosition position, float duration)
	{
		TriggerEffectList.Add(new KeyValuePair<int, string>(triggerID, fx?.Name));
	}

	public void PlayNativeEffectAtPointByTrigger(int triggerID, NativeFX fx, Vector3 point, float duration)
	{
		TriggerEffectList.Add(new KeyValuePair<int, string>(triggerID, fx?.Name));
	}

	public void PlayCustomEffectOnEntityByTrigger(int triggerID, GameObject animPlayer, FXData fx, BattleEffectPosition position)
	{
		TriggerEffectList.Add(new KeyValuePair<int, string>(triggerID, fx?.Name));
	}

	public void PlayCustomEffectAtPointByTrigger(int triggerID, FXData fx, Vector3 point)
	{
		TriggerEffectList.Add(new KeyValuePair<int, string>(triggerID, fx?.Name));
	}
}
