/*
 * Holds one modifier's definition data and the helpers built on it: bit-flag queries, editing of
 * its attack and defence effect lists, renaming of formula and modifier IDs it refers to, trigger
 * dispatch, and rich-text descriptions for display. Localized text lives in a LanguageData handed
 * in through SetLanguageData, and GetText returns empty text until that call has happened. The
 * description methods borrow pooled string builders, lists and sets from Util, ListPool and
 * HashSetPool and recycle them before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Custom;
using DG.Tweening;
using UnityEngine;
using Formula;
using Bag;

// 当添加/删除此类的成员时，自动生成代码的工具需要重新更新C#代码

/// <summary>
/// 工具，请勿修改函数和变量
/// </summary>
public class ModifierInfo : IFormularIDCheck, IModifierIDCheck
{
	public string ID;
	public ulong ModID;	// 0为原生数据
	public string TextureName;
	public bool CustomIcon;	// 使用自定义图标，图标位于人物修改器中
	/// <summary>
	/// GetDetails lists every property, while GetPropertyDesc lists only those whose value type is
	/// a plain Value.
	/// </summary>
	public List<AdditionalProperty> Properties;
	/// <summary>
	/// Bit flags, tested through HasFlag by the description and color helpers.
	/// </summary>
	public ModifierFlags flags;
	public ModifierRefreshType RefreshType;
	// 状态
	public ModifierState ContainState = 0;
	// 免疫状态
	public ModifierState AvoidState = 0;
	// 免疫修改器
	public List<string> AvoidModifierList = null;

	public int MaxStack;
	public float StackRatio;
	/// <summary>
	/// 伤害移除
	/// </summary>
	public int DamageRemoveCount;
	/// <summary>
	/// 攻击移除
	/// </summary>
	public int AttackRemoveCount;
	public string Catalog;
	public int Priority;
	public int EffectCount;

	/// <summary>
	/// 修改器分组，分组内只生效级数最高的那个，通常只有负面状态才是这样的（如武学克制导致的失灵、破防）
	/// </summary>
	public string GroupID;
	public int GroupLevel;

	public int ShieldValue;
	/// <summary>
	/// 格挡真气
	/// </summary>
	public bool Protect;
	public int ProtectDistance;

    public List<EffectOverTime> EffectOverTimes;
	/// <summary>
	/// 持续性效果
	/// </summary>
    public List<AttackEffect> AttackEffectList;
	/// <summary>
	/// 持续性效果
	/// </summary>
	public List<DefenceEffect> DefenceEffectList;
	/// <summary>
	/// Keys are what TriggerEvent looks up, and SetLanguageData mirrors each key into the language
	/// data's ChildMap.
	/// </summary>
	public Dictionary<string, Trigger> TriggerMap;	// 举例：Execute_OnCheckPrompt

	private LanguageData mLanguageData;
	/// <summary>
	/// Stores the language data and gives each trigger a child entry under the same key, creating
	/// ChildMap and any missing child with an empty Map but reusing existing children so their
	/// texts survive. With a null TriggerMap only the stored reference changes; when triggers
	/// exist, languageData must not be null.
	/// </summary>
	public void SetLanguageData(LanguageData languageData)
	{
		mLanguageData = languageData;
		if (TriggerMap != null)
		{
			foreach (var kv in TriggerMap)
			{
				if (languageData.ChildMap == null)
				{
					languageData.ChildMap = new Dictionary<string, LanguageData>();
				}

				if (!languageData.ChildMap.TryGetValue(kv.Key, out var data))
				{
					data = new LanguageData()
					{
						ID = kv.Value.ID,
						Type = LanguageDataType.Trigger,
						Map = new Dictionary<string, string>(),
					};
					languageData.ChildMap[kv.Key] = data;
				}
				kv.Value.SetLanguageData(data);
			}
		}
	}

	public LanguageData GetLanguageData()
	{
		return mLanguageData;
	}

	public void SetText(string key, string value)
	{
		// Does nothing until SetLanguageData has supplied language data.
		mLanguageData?.SetText(key, value);
	}

	public string GetText(string key)
	{
		// Gives empty text, not null, when no language data is set.
		return mLanguageData == null ? string.Empty : mLanguageData.GetText(key);
	}

	#region IFormularIDCheck

	/// <summary>
	/// Visits every property without stopping at the first match, so all references to oldID are
	/// renamed; the result is true when any property reported a change, which tells the caller to
	/// save.
	/// </summary>
	public bool UpdateFormualrID(string oldID, string newID)
	{
		var needSave = false;
		if (Properties != null)
		{
			for (var i = 0; i < Properties.Count; ++i)
			{
				if (Properties[i].Value.UpdateFormualrID(oldID, newID))
				{
					needSave = true;
				}
			}
		}
		return needSave;
	}
	#endregion

	/// <summary>
	/// Every bit of the argument must be set: with RefreshType A|B, checking A gives true and A|C
	/// gives false, and an argument of 0 always gives true. HasFlag, ContainStates and
	/// IsStateAvoided follow the same rule.
	/// </summary>
	public bool CheckRefreshType(ModifierRefreshType refreshType)
	{
		return (RefreshType & refreshType) == refreshType;
	}

	public bool HasFlag(ModifierFlags flag)
	{
		return (flags & flag) == flag;
	}

	public bool ContainStates(ModifierState modifierState)
	{
		return (ContainState & modifierState) == modifierState;
	}

    public bool IsStateAvoided(ModifierState modifierState)
	{
		return (AvoidState & modifierState) == modifierState;
	}

	/// <summary>
	/// Builds one bullet entry whose header depends on duration (above 0 adds a count, in minutes
	/// outside battle or in rounds once battle starts) and on IsBuff (which picks the color tag
	/// around the name), followed by desc and one detail line per Value-type property evaluated
	/// with a null context. For duration 30, isBattle false and a buff, the header reads
	/// 30分钟内获得[Name]效果：. desc must not be null.
	/// </summary>
	public string GetPropertyDesc(string desc, int duration, bool isBattle)
	{
		var stringBuilder = Util.GetStringBuilder();
		stringBuilder.Append("·<indent=1em>");
		if (duration > 0)
		{
			if (!isBattle)
			{
				if (HasFlag(ModifierFlags.IsBuff))
				{
					stringBuilder.AppendFormat("{0}分钟内获得[<color=#00ffff>{1}</color>]效果：", duration.ToString(), GetText("Name"));
				}
				else
				{
					stringBuilder.AppendFormat("{0}分钟内获得[<color=#ff0000>{1}</color>]效果：", duration.ToString(), GetText("Name"));
				}
			}
			else
			{
				if (HasFlag(ModifierFlags.IsBuff))
				{
					stringBuilder.AppendFormat("进入战斗后获得{0}回合[<color=#00ffff>{1}</color>]效果：", duration.ToString(), GetText("Name"));
				}
				else
				{
					stringBuilder.AppendFormat("进入战斗后获得{0}回合[<color=#ff0000>{1}</color>]效果：", duration.ToString(), GetText("Name"));
				}
			}
		}
		else
		{
			if (!isBattle)
			{
				if (HasFlag(ModifierFlags.IsBuff))
				{
					stringBuilder.AppendFormat("获得[<color=#00ffff>{0}</color>]效果：", GetText("Name"));
				}
				else
				{
					stringBuilder.AppendFormat("获得[<color=#ff0000>{0}</color>]效果：", GetText("Name"));
				}
			}
			else
			{
				if (HasFlag(ModifierFlags.IsBuff))
				{
					stringBuilder.AppendFormat("进入战斗后获得[<color=#00ffff>{0}</color>]效果：", GetText("Name"));
				}
				else
				{
					stringBuilder.AppendFormat("进入战斗后获得[<color=#ff0000>{0}</color>]效果：", GetText("Name"));
				}
			}
		}
		if (desc.Length > 0)
		{
			if (stringBuilder.Length > 0)
			{
				stringBuilder.Append("\n");
			}
			stringBuilder.Append(desc);
		}
		if (Properties != null)
		{
			foreach (var modifierProperty in Properties)
			{
				if (modifierProperty.Value.Type == VariableValueType.Value)
				{
					var value = modifierProperty.Value.GetFloatValue(null as Context);
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Append("\n");
					}
					stringBuilder.Append(modifierProperty.GetDetail(value));
				}
			}
		}
		// The string is taken before the builder goes back to the pool, because a recycled builder
		// can be handed out and reused.
		var result = stringBuilder.ToString();
		Util.RecycleStringBuiler(stringBuilder);
		return result;
	}

	/// <summary>
	/// A new effect's ID is one more than the ID of the last list entry, not the largest one:
	/// [0,1,2] with index 1 removed becomes [0,2], and the next effect gets 3.
	/// </summary>
	public void AddAttackEffect()
	{
		if (AttackEffectList == null)
		{
			AttackEffectList = new List<AttackEffect>();
		}

		var attackEffect = AttackEffect.Get();
		if (AttackEffectList.Count == 0)
		{
			attackEffect.ID = 0;
		}
		else
		{
			attackEffect.ID = AttackEffectList[AttackEffectList.Count - 1].ID + 1;
		}
		AttackEffectList.Add(attackEffect);
	}

	/// <summary>
	/// Removing the final entry sets the list back to null, so the next AddAttackEffect starts
	/// again at ID 0 and readers must allow for a null list.
	/// </summary>
	public void RemoveAttackEffect(int idx)
	{
		AttackEffectList.RemoveAt(idx);
		if (AttackEffectList.Count == 0)
		{
			AttackEffectList = null;
		}
	}

	/// <summary>
	/// Uses the same ID rule as AddAttackEffect.
	/// </summary>
	public void AddDefenceEffect()
	{
		if (DefenceEffectList == null)
		{
			DefenceEffectList = new List<DefenceEffect>();
		}

		var defenceEffect = DefenceEffect.Get();
		if (DefenceEffectList.Count == 0)
		{
			defenceEffect.ID = 0;
		}
		else
		{
			defenceEffect.ID = DefenceEffectList[DefenceEffectList.Count - 1].ID + 1;
		}
		DefenceEffectList.Add(defenceEffect);
	}

	/// <summary>
	/// Resets the list to null once it is empty, like RemoveAttackEffect.
	/// </summary>
	public void RemoveDefenceEffect(int idx)
	{
		DefenceEffectList.RemoveAt(idx);
		if (DefenceEffectList.Count == 0)
		{
			DefenceEffectList = null;
		}
	}

	#region IModifierIDCheck

	/// <summary>
	/// Renames oldID in every attack and defence effect that points at it and skips null IDs; true
	/// means at least one effect changed and needs saving.
	/// </summary>
	public bool UpdateModifierID(string oldID, string newID)
	{
		var needSave = false;
		if (AttackEffectList != null)
		{
			foreach (AttackEffect attackEffect in AttackEffectList)
			{
				if (attackEffect.ModifierID != null &&
					attackEffect.ModifierID.Equals(oldID))
				{
					attackEffect.ModifierID = newID;
					needSave = true;
				}
			}
		}
		if (DefenceEffectList != null)
		{
			foreach (DefenceEffect defenceEffect in DefenceEffectList)
			{
				if (defenceEffect.ModifierID != null &&
					defenceEffect.ModifierID.Equals(oldID))
				{
					defenceEffect.ModifierID = newID;
					needSave = true;
				}
			}
		}
		return needSave;
	}
	#endregion

	/// <summary>
	/// Once the trigger has run, the context cache is cleared so later evaluations on the same
	/// context do not read values cached during this trigger. An unknown key or a null map does
	/// nothing.
	/// </summary>
	public void TriggerEvent(string key, Context context)
	{
		if (TriggerMap == null)
		{
			return;
		}

		if (TriggerMap.TryGetValue(key, out var trigger))
		{
			TriggerModel.Instance.ExecuteIgnoreEvent(trigger, context);
			context.ClearCache();
		}
	}

	public void TriggerEvent(CustomFunctionType eventType, Context context)
	{
		if (TriggerMap == null)
		{
			return;
		}

		// TriggerMap keys must match the string that EnumExtension.FastToString makes from the
		// enum value.
		var key = EnumExtension.FastToString(eventType, (int)eventType);
		if (TriggerMap.TryGetValue(key, out var trigger))
		{
			TriggerModel.Instance.ExecuteIgnoreEvent(trigger, context);
			context.ClearCache();
		}
	}

	/// <summary>
	/// Flags are tested in a fixed order and the first match wins: MartialActive, then Poison,
	/// IsBuff and UseInBattle, otherwise a default. A modifier with both Poison and IsBuff gets the
	/// Poison color. GetModifierTextColor uses the same order, so each color here has its paired
	/// text color.
	/// </summary>
	public Color GetModifierColor()
	{
		if (HasFlag(ModifierFlags.MartialActive))
		{
			return new Color(0.509804f, 0.2745098f, 0.6666667f);
		}
		else if (HasFlag(ModifierFlags.Poison))
		{
			return new Color(0, 0.5882353f, 0);
		}
		else if (HasFlag(ModifierFlags.IsBuff))
		{
			return new Color(0, 0.7058824f, 0.7058824f);
		}
		else if (HasFlag(ModifierFlags.UseInBattle))
		{
			return new Color(0.5921569f, 0.1568628f, 0);
		}
		else
		{
			return new Color(0.8196079f, 0.6196079f, 0.1490196f);
		}
	}

	public Color GetModifierTextColor()
	{
		if (HasFlag(ModifierFlags.MartialActive))
		{
			return Color.white;
		}
		else if (HasFlag(ModifierFlags.Poison))
		{
			return Color.white;
		}
		else if (HasFlag(ModifierFlags.IsBuff))
		{
			return Color.black;
		}
		else if (HasFlag(ModifierFlags.UseInBattle))
		{
			return new Color(1, 0.827451f, 0);
		}
		else
		{
			return Color.black;
		}
	}

	/// <summary>
	/// Keeps at most four characters, so a six-character value is stored as its first four.
	/// Language data must already be set.
	/// </summary>
	public void SetShortName(string value)
	{
		if (value.Length > 4)
		{
			value = value.Substring(0, 4);
		}
		mLanguageData.SetText("ShortName", value);
	}

	/// <summary>
	/// Falls back to Name cut to four characters when no ShortName text is stored.
	/// </summary>
	public string GetShortName()
	{
		var text = mLanguageData.GetText("ShortName");
		if (!string.IsNullOrEmpty(text))
		{
			return text;
		}

		text = GetText("Name");
		if (text.Length > 4)
		{
			return text.Substring(0, 4);
		}
		return text;
	}
	/// <summary>
	/// Overwrites the builder with one comma-joined sentence: increased properties first, then
	/// decreased ones, then contained states, avoided states and the names of modifiers it is
	/// immune to. Each clause adds a leading comma only when text already comes before it.
	/// </summary>
	public void GetDetails(StringBuilder stringBuilder)
	{
		stringBuilder.Clear();
		if (Properties != null && Properties.Count > 0)
		{
			var incProperties = ListPool<string>.Get();
			var decProperties = ListPool<string>.Get();
			foreach (var modifierProperty in Properties)
			{
				var value = modifierProperty.Value.GetFloatValue(null as Context);
				// Zero counts as an increase; values 5, 0 and -3 give two entries after 增加 and one
				// after 减少.
				if (value >= 0)
				{
					incProperties.Add(modifierProperty.GetDescDetail(value));
				}
				else
				{
					decProperties.Add(modifierProperty.GetDescDetail(value));
				}
			}

			if (incProperties.Count > 0)
			{
				stringBuilder.Append("增加");
				for (var i = 0; i < incProperties.Count; ++i)
				{
					if (i != 0)
					{
						stringBuilder.Append("，");
					}
					stringBuilder.Append(incProperties[i]);
				}
				if (decProperties.Count > 0)
				{
					stringBuilder.Append("，");
				}
			}
			if (decProperties.Count > 0)
			{
				stringBuilder.Append("减少");
				for (var i = 0; i < decProperties.Count; ++i)
				{
					if (i != 0)
					{
						stringBuilder.Append("，");
					}
					stringBuilder.Append(decProperties[i]);
				}
			}
			ListPool<string>.Recycle(incProperties);
			ListPool<string>.Recycle(decProperties);
		}

		if (ContainState > 0)
		{
			if (stringBuilder.Length > 0)
			{
				stringBuilder.Append("，");
			}
			var tempBuilder = Util.GetStringBuilder();
			// Walks every known state info, keeps those whose Type bits are all set in
			// ContainState, and joins their descriptions with 、.
			foreach (var kv in ModifierModel.Instance.mGameData.ModifierStateInfoMap)
			{
				if (ContainStates(kv.Value.Type))
				{
					if (tempBuilder.Length > 0)
					{
						tempBuilder.Append("、");
					}
					tempBuilder.AppendFormat("[{0}]", ModifierModel.Instance.GetModifierStateDesc(kv.Value.Type));
				}
			}
			stringBuilder.AppendFormat("附带{0}效果", tempBuilder.ToString());
			Util.RecycleStringBuiler(tempBuilder);
		}
		if (AvoidState > 0)
		{
			if (stringBuilder.Length > 0)
			{
				stringBuilder.Append("，");
			}
			var tempBuilder = Util.GetStringBuilder();
			foreach (var kv in ModifierModel.Instance.mGameData.ModifierStateInfoMap)
			{
				if (IsStateAvoided(kv.Value.Type))
				{
					if (tempBuilder.Length > 0)
					{
						tempBuilder.Append("、");
					}
					tempBuilder.AppendFormat("[{0}]", ModifierModel.Instance.GetModifierStateDesc(kv.Value.Type));
				}
			}
			stringBuilder.AppendFormat("不受{0}影响", tempBuilder.ToString());
			Util.RecycleStringBuiler(tempBuilder);
		}
		// Names go through a set, so modifiers that share a name appear once. IDs that match no
		// modifier are skipped, and when none match, no clause is written.
		if (AvoidModifierList != null && AvoidModifierList.Count > 0)
		{
			var textSet = HashSetPool<string>.Get();
			foreach (var id in AvoidModifierList)
			{
				var modifierInfo = ModifierModel.Instance.GetModifierInfoByID(id);
				if (modifierInfo == null)
				{
					continue;
				}
				textSet.Add(modifierInfo.GetText("Name"));
			}

			if (textSet.Count > 0)
			{
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Append("，");
				}
				var tempBuilder = Util.GetStringBuilder();
				foreach (var text in textSet)
				{
					if (tempBuilder.Length > 0)
					{
						tempBuilder.Append("、");
					}
					tempBuilder.AppendFormat("<color=#FF00A5>{0}</color>", text);
				}
				stringBuilder.AppendFormat("免疫{0}效果", tempBuilder.ToString());
				Util.RecycleStringBuiler(tempBuilder);
			}
			HashSetPool<string>.Recycle(textSet);
		}
	}

	[NonSerializedProperty]
	public bool NeedFix { get; private set; }

	/// <summary>
	/// Stops at the first trigger that fails validation. NeedFix is set to true exactly when this
	/// returns false, and an empty or null map counts as valid.
	/// </summary>
	public bool ValidateTriggers()
	{
		if (TriggerMap == null || TriggerMap.Count == 0)
		{
			NeedFix = false;
			return true;
		}

		foreach (var kv in TriggerMap)
		{
			if (!kv.Value.Validate())
			{
				NeedFix = true;
				return false;
			}
		}
		NeedFix = false;
		return true;
	}
}
