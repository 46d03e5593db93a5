/*
 * Stat contract with current, max and raw integer values, adjusted per StatSource by factors and
 * constants that ClearFactorAndConstant resets, and written into a TextMeshPro text.
 */
using System.Collections.Generic;using TMPro;

public interface ICharacterStat
{
	int CurrentValue { get; }

	int MaxValue { get; }

	int RawValue { get; }

	float CurrentValueNormalized { get; }

	void SetCurrentRawValue(int value);

	void ChangeFactor(StatSource source, float change);

	void ChangeConstant(StatSource source, float change);

	void ChangeCurrentRawValue(int change);

	void SetMaxValueRaw(int value);

	void ClearFactorAndConstant();

	void SetBaseValue(int baseValue);

	void SetPropertyType(CharacterPropertyType propertyType);

	int GetValue(int value);

	void CacheValueForComplexStat();

	void GetStatText(TextMeshProUGUI tmpText);
}
