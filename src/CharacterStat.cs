using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// One property of a character as a stat: the character's raw, current and max values, with the
/// factor and constant changes of each source on top.
/// </summary>
public class CharacterStat : ICharacterStat
{
	private readonly Character mChr;
	private CharacterPropertyType mType;
	private readonly Dictionary<StatSource, float> mFactorMap = new Dictionary<StatSource, float>();
	private readonly Dictionary<StatSource, float> mConstantMap = new Dictionary<StatSource, float>();
	private int mCachedValue;

	public CharacterStat(Character chr, CharacterPropertyType type)
	{
		mChr = chr;
		mType = type;
	}

	public int CurrentValue => GetValue(mChr.GetCurrentValue(mType));

	public int MaxValue => GetValue(mChr.GetMaxValue(mType));

	public int RawValue => mChr.RawValueMap.TryGetValue(mType, out int raw) ? raw : mChr.BaseValueMap.TryGetValue(mType, out raw) ? raw : 0;

	public float CurrentValueNormalized => MaxValue == 0 ? 0 : (float)CurrentValue / MaxValue;

	/// <summary>
	/// The value last cached.
	/// </summary>
	public int CachedValue => mCachedValue;

	public void SetCurrentRawValue(int value)
	{
		mChr.SetStatRawValue(mType, value);
	}

	public void ChangeCurrentRawValue(int change)
	{
		SetCurrentRawValue(RawValue + change);
	}

	public void ChangeFactor(StatSource source, float change)
	{
		mFactorMap.TryGetValue(source, out float old);
		mFactorMap[source] = old + change;
	}

	public void ChangeConstant(StatSource source, float change)
	{
		mConstantMap.TryGetValue(source, out float old);
		mConstantMap[source] = old + change;
	}

	/// <summary>
	/// The maximum changes; the current value stays.
	/// </summary>
	public void SetMaxValueRaw(int value)
	{
		mChr.BaseValueMap[mType] = value;
	}

	public void ClearFactorAndConstant()
	{
		mFactorMap.Clear();
		mConstantMap.Clear();
	}

	/// <summary>
	/// The base value; the current value starts full.
	/// </summary>
	public void SetBaseValue(int baseValue)
	{
		mChr.BaseValueMap[mType] = baseValue;
		mChr.RawValueMap.Remove(mType);
	}

	public void SetPropertyType(CharacterPropertyType propertyType)
	{
		mType = propertyType;
	}

	/// <summary>
	/// The value with the constants added, then scaled by one plus the factors.
	/// </summary>
	public int GetValue(int value)
	{
		float constant = 0, factor = 0;
		foreach (float c in mConstantMap.Values)
			constant += c;
		foreach (float f in mFactorMap.Values)
			factor += f;
		return Mathf.RoundToInt((value + constant) * (1 + factor));
	}

	public void CacheValueForComplexStat()
	{
		mCachedValue = CurrentValue;
	}

	/// <summary>
	/// "current/max" for a property with a maximum, else the current value.
	/// </summary>
	public void GetStatText(TextMeshProUGUI tmpText)
	{
		tmpText.text = mChr.BaseValueMap.ContainsKey(mType) ? CurrentValue + "/" + MaxValue : CurrentValue.ToString();
	}
}
