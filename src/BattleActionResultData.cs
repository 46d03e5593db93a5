using System.Collections.Generic;

/// <summary>
/// The outcome of one action against one target, and the changes effects make to it before the
/// damage is worked out.
/// </summary>
public class BattleActionResultData
{
	public BattleActionResult Result { get; set; }
	public int MoveDamage;
	public int TotalDamage;
	public List<float> IndependentWaigongDamageFactors = new List<float>();
	public List<float> IndependentNeigongDamageFactors = new List<float>();
	public float ExtraWaigongDamageFactor;
	public float ExtraNeigongDamageFactor;
	public float ExtraCritRate;
	public float ExtraCriticalDamage;
	public float LockedCriticalDamage;
	public float GainMPFactor;
	public float GainHPFactor;
	public float IgnoreDefenceFactor;
	public float ExtraDodge;
	public int LostMP;
	public int ExtraDamage;
	public int ExtraWaigongDamage;
	public int ExtraNeigongDamage;
	public int ExtraSpecialDamage;
	public int ExtraPoisonDamage;
	public List<PerformModifier> PostTargetModifierList = new List<PerformModifier>();
	public bool ForceCrit;
	public bool IgnoreShield;
	public bool HitWithoutFail;

	/// <summary>
	/// Back to the values of a new result.
	/// </summary>
	public void Reset()
	{
		var fresh = new BattleActionResultData();
		foreach (var field in typeof(BattleActionResultData).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
			field.SetValue(this, field.GetValue(fresh));
	}
}
