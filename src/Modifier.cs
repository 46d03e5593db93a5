using System;
using System.Collections.Generic;

/// <summary>
/// A modifier on a character: which ModifierInfo, who put it on, from which turn, for how long and
/// how many stacks. IDs are handed out by ModifierModel.
/// </summary>
public class Modifier
{
	public int ID;
	public string InfoID;
	public int OwnerID;
	public int CasterID;
	public int StartTurn;
	public int Duration;
	public int Stack = 1;
	/// <summary>
	/// The game minute at which a modifier put on out of battle goes; 0 for one without an end time.
	/// </summary>
	public int EndMinute;
	public Dictionary<string, VariableValue> CustomValueMap;

	/// <summary>
	/// The property values last worked out for this modifier (see Character.UpdateModifierProperties).
	/// </summary>
	[NonSerialized]
	public Dictionary<CharacterPropertyType, float> PropertyValueMap;

	/// <summary>
	/// A custom value set on this modifier; a value never set reads as 0.
	/// </summary>
	public VariableValue GetCustomValue(string key)
	{
		if (CustomValueMap != null && key != null && CustomValueMap.TryGetValue(key, out var value))
			return value;
		return new VariableValue { value = "0" };
	}
}
