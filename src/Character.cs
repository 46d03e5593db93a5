using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;

/// <summary>
/// A character: its property values, modifiers, equipment and martial skills.
/// </summary>
public class Character
{
	public int ID;
	public string Name;
	public int AllianceID;
	/// <summary>
	/// The base value of each property; for HP and MP it is the maximum.
	/// </summary>
	public Dictionary<CharacterPropertyType, int> BaseValueMap = new Dictionary<CharacterPropertyType, int>();
	/// <summary>
	/// The current value of the properties that are used up and restored (HP, MP).
	/// </summary>
	public Dictionary<CharacterPropertyType, int> RawValueMap = new Dictionary<CharacterPropertyType, int>();
	/// <summary>
	/// IDs of this character's modifiers in ModifierModel.
	/// </summary>
	public List<int> ModifierIDList = new List<int>();
	/// <summary>
	/// Equip slot (0 = weapon) to item ID.
	/// </summary>
	public Dictionary<int, int> EquipMap = new Dictionary<int, int>();
	public Dictionary<string, MartialSkillData> MartialSkills = new Dictionary<string, MartialSkillData>();
	/// <summary>
	/// Skill type to the ID of the skill used for it, and of the second skill used for it.
	/// </summary>
	public Dictionary<int, string> MartialSkillTypeMap = new Dictionary<int, string>();
	public Dictionary<int, string> SecondMartialSkillTypeMap = new Dictionary<int, string>();

	private readonly Dictionary<CharacterPropertyType, float> mModifierValueMap = new Dictionary<CharacterPropertyType, float>();

	/// <summary>
	/// True when the character is a member of the player's school.
	/// </summary>
	public bool IsJoinedSchool()
	{
		return SingletonMonoBehaviour<CharacterModel>.Instance.mUserData.PlayerChrIDList.Contains(ID);
	}

	public string GetName()
	{
		return Name;
	}

	/// <summary>
	/// The base value with the modifiers' changes.
	/// </summary>
	public int GetMaxValue(CharacterPropertyType type)
	{
		BaseValueMap.TryGetValue(type, out int value);
		mModifierValueMap.TryGetValue(type, out float change);
		return value + Mathf.RoundToInt(change);
	}

	/// <summary>
	/// The current value of HP, MP and the like (at most the maximum); otherwise the same as GetMaxValue.
	/// A property with a raw value but no base value (a talent) has no maximum: its raw value with the
	/// modifiers' changes.
	/// </summary>
	public int GetCurrentValue(CharacterPropertyType type)
	{
		int max = GetMaxValue(type);
		if (RawValueMap.TryGetValue(type, out int value) && !BaseValueMap.ContainsKey(type))
			return value + max;
		return RawValueMap.ContainsKey(type) ? Mathf.Min(value, max) : max;
	}

	public void SetStatRawValue(CharacterPropertyType type, int value)
	{
		RawValueMap[type] = value;
	}

	/// <summary>
	/// Changes the current value, kept from 0 up to the maximum when the property has one.
	/// </summary>
	public void ChangeStatRawValue(CharacterPropertyType type, int change)
	{
		RawValueMap.TryGetValue(type, out int raw);
		RawValueMap[type] = BaseValueMap.ContainsKey(type) ? Mathf.Clamp(GetCurrentValue(type) + change, 0, GetMaxValue(type)) : Mathf.Max(0, raw + change);
	}

	public bool TryGetEquipItem(int slot, out ItemData item)
	{
		item = EquipMap.TryGetValue(slot, out int itemID) ? SingletonMonoBehaviour<ItemModel>.Instance.GetItemDataByID(itemID) : null;
		return item != null;
	}

	/// <summary>
	/// The skill used for a skill type; with useBasic, the basic skill of that type when none is set.
	/// </summary>
	public MartialSkillData GetMartialSkillByType(int skillType, bool useBasic)
	{
		if (MartialSkillTypeMap.TryGetValue(skillType, out var id) && MartialSkills.TryGetValue(id, out var data))
			return data;
		return useBasic ? GetBasicMartialSkillByType(skillType) : null;
	}

	public MartialSkillData GetSecondMartialSkillByType(int skillType)
	{
		if (SecondMartialSkillTypeMap.TryGetValue(skillType, out var id) && MartialSkills.TryGetValue(id, out var data))
			return data;
		return null;
	}

	public MartialSkillData GetBasicMartialSkillByType(int skillType)
	{
		var typeInfo = SingletonMonoBehaviour<MartialSkillModel>.Instance.GetSkillTypeInfo(skillType);
		return typeInfo.BasicSkillID != null && MartialSkills.TryGetValue(typeInfo.BasicSkillID, out var data) ? data : null;
	}

	/// <summary>
	/// Fills list with this character's buffs (or, with buffs false, the other modifiers).
	/// </summary>
	public void GetModifiers(bool buffs, List<Modifier> list)
	{
		var model = SingletonMonoBehaviour<ModifierModel>.Instance;
		foreach (var id in ModifierIDList)
		{
			var modifier = model.GetModifier(id);
			var info = model.GetModifierInfoByID(modifier.InfoID);
			if (info != null && info.HasFlag(ModifierFlags.IsBuff) == buffs)
				list.Add(modifier);
		}
	}

	/// <summary>
	/// Puts a modifier on for duration turns from startTurn. One already on gains the stacks (up to
	/// MaxStack when set) and starts its duration again.
	/// </summary>
	public void AddModifier(int casterID, string infoID, int startTurn, int duration, int stack = 1)
	{
		var model = SingletonMonoBehaviour<ModifierModel>.Instance;
		var info = model.GetModifierInfoByID(infoID);
		if (info == null)
			return;
		foreach (var id in ModifierIDList)
		{
			var modifier = model.GetModifier(id);
			if (modifier.InfoID == infoID)
			{
				modifier.Stack += stack;
				if (info.MaxStack > 0 && modifier.Stack > info.MaxStack)
					modifier.Stack = info.MaxStack;
				modifier.CasterID = casterID;
				modifier.StartTurn = startTurn;
				modifier.Duration = duration;
				modifier.PropertyValueMap = null;
				UpdateModifierProperties(ModifierRefreshType.None);
				return;
			}
		}
		ModifierIDList.Add(model.CreateModifier(infoID, ID, casterID, startTurn, duration, stack).ID);
		UpdateModifierProperties(ModifierRefreshType.None);
	}

	/// <summary>
	/// Takes off every modifier of that info; with updateProperties the property values follow at once.
	/// </summary>
	public void RemoveModifier(string infoID, bool updateProperties)
	{
		var model = SingletonMonoBehaviour<ModifierModel>.Instance;
		for (int i = ModifierIDList.Count - 1; i >= 0; --i)
		{
			if (model.GetModifier(ModifierIDList[i]).InfoID == infoID)
				RemoveModifier(ModifierIDList[i], false);
		}
		if (updateProperties)
			UpdateModifierProperties(ModifierRefreshType.None);
	}

	public void RemoveModifier(int modifierID, bool updateProperties)
	{
		ModifierIDList.Remove(modifierID);
		SingletonMonoBehaviour<ModifierModel>.Instance.RemoveModifier(modifierID);
		if (updateProperties)
			UpdateModifierProperties(ModifierRefreshType.None);
	}

	/// <summary>
	/// Takes off up to count buffs (or debuffs), all when count is negative. With showText the
	/// battle log gets desc when something was taken off.
	/// </summary>
	public void PurgeModifier(int count, bool buffs, bool showText = false, string desc = null)
	{
		using (ListPool<Modifier>.Block(out var list))
		{
			GetModifiers(buffs, list);
			int removed = 0;
			for (; removed < list.Count && (count < 0 || removed < count); ++removed)
				RemoveModifier(list[removed].ID, false);
			if (removed == 0)
				return;
			UpdateModifierProperties(ModifierRefreshType.None);
			if (showText && !string.IsNullOrEmpty(desc))
				BattleManager.Instance.AppendBattleDesc(desc);
		}
	}

	/// <summary>
	/// A state counts when a modifier brings it and no modifier keeps it off.
	/// </summary>
	public bool IsStateEffective(ModifierState state)
	{
		bool contained = false;
		var model = SingletonMonoBehaviour<ModifierModel>.Instance;
		foreach (var id in ModifierIDList)
		{
			var info = model.GetModifierInfoByID(model.GetModifier(id).InfoID);
			if (info == null)
				continue;
			if (info.AvoidState != 0 && info.IsStateAvoided(state))
				return false;
			if (info.ContainState != 0 && info.ContainStates(state))
				contained = true;
		}
		return contained;
	}

	/// <summary>
	/// Whether a modifier gives this character a shield.
	/// </summary>
	public bool HasShield()
	{
		var model = SingletonMonoBehaviour<ModifierModel>.Instance;
		foreach (var id in ModifierIDList)
		{
			var info = model.GetModifierInfoByID(model.GetModifier(id).InfoID);
			if (info != null && info.ShieldValue > 0)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Works out again the property values of the modifiers with that refresh type (None: all) and of
	/// those never worked out, then sums every modifier's values. A value grows by StackRatio per
	/// stack beyond the first.
	/// </summary>
	public void UpdateModifierProperties(ModifierRefreshType refreshType)
	{
		var model = SingletonMonoBehaviour<ModifierModel>.Instance;
		mModifierValueMap.Clear();
		foreach (var id in ModifierIDList)
		{
			var modifier = model.GetModifier(id);
			var info = model.GetModifierInfoByID(modifier.InfoID);
			if (info == null || info.Properties == null)
				continue;
			if (modifier.PropertyValueMap == null || info.CheckRefreshType(refreshType))
			{
				modifier.PropertyValueMap = new Dictionary<CharacterPropertyType, float>();
				foreach (var property in info.Properties)
				{
					modifier.PropertyValueMap.TryGetValue(property.property, out float sum);
					modifier.PropertyValueMap[property.property] = sum + property.Value.GetFloatValue(null) * (1 + (modifier.Stack - 1) * info.StackRatio);
				}
			}
			foreach (var kv in modifier.PropertyValueMap)
			{
				mModifierValueMap.TryGetValue(kv.Key, out float sum);
				mModifierValueMap[kv.Key] = sum + kv.Value;
			}
		}
	}

	public string InfoID;
	/// <summary>
	/// A GenderType value.
	/// </summary>
	public int Gender;
	/// <summary>
	/// A ChrNature value.
	/// </summary>
	public int Nature;
	public int Age;
	public int LifeSpan;
	public int ChrClass;
	public string CustomTitle;
	public PlayerCharacterData playerData;
	public List<CharacterSettingData> characterSettings = new List<CharacterSettingData>();
	public List<string> Characteristics = new List<string>();
	public Dictionary<string, KnowledgeSkillData> KnowledgeSkills = new Dictionary<string, KnowledgeSkillData>();

	public enum Class
	{
		None,
		Student,
	}

	[NonSerializedProperty]
	public int Alliance
	{
		get => AllianceID;
		set => AllianceID = value;
	}

	private Dictionary<CharacterPropertyType, CharacterStat> mStatMap;

	/// <summary>
	/// A new character with a new ID, made from the template.
	/// </summary>
	public static Character Construct(string chrInfoID)
	{
		var model = SingletonMonoBehaviour<CharacterModel>.Instance;
		var info = model.GetChrInfoByID(chrInfoID);
		return new Character { ID = model.NewChrID(), InfoID = chrInfoID, Name = info.Name, AllianceID = info.AllianceID, ChrClass = info.ChrClass };
	}

	/// <summary>
	/// Makes the stat of every property.
	/// </summary>
	public void Init()
	{
		foreach (var type in SingletonMonoBehaviour<CharacterModel>.Instance.mGameData.PropertyInfoMap.Keys)
			GetStat(type);
	}

	public ICharacterStat GetStat(CharacterPropertyType type)
	{
		mStatMap = mStatMap ?? new Dictionary<CharacterPropertyType, CharacterStat>();
		if (!mStatMap.TryGetValue(type, out var stat))
			mStatMap[type] = stat = new CharacterStat(this, type);
		return stat;
	}

	public int GetRealAge()
	{
		return Age;
	}

	public int GetGender()
	{
		return Gender;
	}

	public void SetLifeSpan()
	{
		LifeSpan = SingletonMonoBehaviour<CharacterModel>.Instance.mGameData.LifeSpan.GetValue();
	}

	public void AddCharacterSetting(CharacterSettingData setting)
	{
		characterSettings.Add(setting);
	}

	/// <summary>
	/// Adds the backgrounds' property bonuses (rounded up) and knowledge bonuses.
	/// </summary>
	public void ApplyCharacterSettings()
	{
		var model = SingletonMonoBehaviour<CharacterModel>.Instance;
		foreach (var data in characterSettings)
		{
			var setting = model.GetChrSetting(data.type, data.index);
			if (setting.Properties != null)
				foreach (var p in setting.Properties)
				{
					int add = Mathf.CeilToInt(p.Value.GetFloatValue());
					if (BaseValueMap.ContainsKey(p.property))
						BaseValueMap[p.property] += add;
					else
						RawValueMap[p.property] = (RawValueMap.TryGetValue(p.property, out int raw) ? raw : 0) + add;
				}
			if (setting.KnowledgeMap != null)
				foreach (var kv in setting.KnowledgeMap)
				{
					if (!KnowledgeSkills.TryGetValue(kv.Key, out var knowledge))
						KnowledgeSkills[kv.Key] = knowledge = new KnowledgeSkillData { ID = kv.Key };
					knowledge.Lvl += kv.Value;
				}
		}
	}

	/// <summary>
	/// Draws CharacteristicCount different traits afresh.
	/// </summary>
	public void RandomCharacteristics()
	{
		var gameData = SingletonMonoBehaviour<CharacterModel>.Instance.mGameData;
		Characteristics.Clear();
		using (ListPool<string>.Block(out var ids))
		{
			ids.AddRange(gameData.CharacteristicMap.Keys);
			while (Characteristics.Count < gameData.CharacteristicCount && ids.Count > 0)
			{
				int index = Random.Range(0, ids.Count);
				Characteristics.Add(ids[index]);
				ids.RemoveAt(index);
			}
		}
	}

	public bool ContainCharacteristicFlag(CharacteristicFlags flag)
	{
		foreach (var id in Characteristics)
			if ((SingletonMonoBehaviour<CharacterModel>.Instance.GetCharacteristic(id).Flags & flag) != 0)
				return true;
		return false;
	}

	public int GetKnowledgeLevel(string id)
	{
		return KnowledgeSkills.TryGetValue(id, out var data) ? data.Lvl : 0;
	}

	/// <summary>
	/// A member of the school who is at the school, not sent out.
	/// </summary>
	public bool IsInSchool()
	{
		return IsJoinedSchool() && !SingletonMonoBehaviour<MapModel>.Instance.mUserData.DispatchedChrIDList.Contains(ID);
	}

	public bool IsHuman()
	{
		return Gender != (int)GenderType.Animal && Gender != (int)GenderType.Robot;
	}

	/// <summary>
	/// How many of the rank levels the best martial skill level reaches.
	/// </summary>
	public int GetRank()
	{
		int best = 0, rank = 0;
		foreach (var skill in MartialSkills.Values)
			best = Mathf.Max(best, skill.Lvl);
		foreach (int level in SingletonMonoBehaviour<CharacterModel>.Instance.mGameData.RankLevels)
			if (best >= level)
				rank++;
		return rank;
	}

	/// <summary>
	/// A modifier of its own for that many minutes of game time from now; it goes when they are up.
	/// </summary>
	public void AddModifier(string infoID, int minutes, int stack)
	{
		int now = SingletonMonoBehaviour<TimeModel>.Instance.TotalMinutes;
		AddModifier(ID, infoID, now, minutes, stack);
		var model = SingletonMonoBehaviour<ModifierModel>.Instance;
		foreach (var id in ModifierIDList)
			if (model.GetModifier(id).InfoID == infoID)
				model.GetModifier(id).EndMinute = now + minutes;
	}

	/// <summary>
	/// Null when the character has not learned the skill.
	/// </summary>
	public MartialSkillData GetMartialSkillDataByID(string id)
	{
		return id != null && MartialSkills.TryGetValue(id, out var data) ? data : null;
	}

	public Dictionary<string, InjuryData> InjuryMap;

	public void GetStatText(CharacterPropertyType type, TextMeshProUGUI text)
	{
		GetStat(type).GetStatText(text);
	}

	/// <summary>
	/// The info IDs of the character's modifiers, each once.
	/// </summary>
	public void GetAllModifierInfoIDList(List<string> list)
	{
		foreach (var id in ModifierIDList)
		{
			var infoID = SingletonMonoBehaviour<ModifierModel>.Instance.GetModifier(id).InfoID;
			if (!list.Contains(infoID))
				list.Add(infoID);
		}
	}

	public GenderTypeInfo GetGenderInfo()
	{
		return SingletonMonoBehaviour<CharacterModel>.Instance.GetGenderTypeInfo(Gender);
	}

	/// <summary>
	/// How the character is: injured, weak (HP below half) or well.
	/// </summary>
	public string GetHealthDesc()
	{
		bool injured = InjuryMap != null && InjuryMap.Values.Any(injury => injury.Status == InjuryStatus.Injury);
		string id = injured ? "HealthInjured" : GetCurrentValue(CharacterPropertyType.HP) * 2 < GetMaxValue(CharacterPropertyType.HP) ? "HealthWeak" : "HealthGood";
		return Singleton<LocalizationManager>.Instance.GetText(id);
	}

	/// <summary>
	/// True while a disciple's duty is sleeping.
	/// </summary>
	public bool IsSleeping()
	{
		return SingletonMonoBehaviour<SchoolModel>.Instance.GetWorkData(ID)?.Dispatch == DispatchType.Sleeping;
	}

	/// <summary>
	/// The prestige the school needs to take the character in: a constant per rank, one rank counted at least.
	/// </summary>
	public int GetEnrollPrestige()
	{
		return SingletonMonoBehaviour<CharacterModel>.Instance.GetConstantValue("EnrollPrestigePerRank") * (GetRank() + 1);
	}
}
