using System;
using System.Globalization;
using LitJson;

/// <summary>
/// A number in the data: a constant written as text, or the ID of a formula worked out on a Context.
/// </summary>
public class VariableValue : IFormularIDCheck
{
	public VariableValueType Type;
	public string value;

	/// <summary>
	/// Reads a plain number or string as a constant, or an object {"Type", "value"}; JSON null gives null.
	/// </summary>
	public static VariableValue Convert(IJsonWrapper input)
	{
		if (input == null)
			return null;
		var result = new VariableValue();
		if (input.IsObject)
		{
			if (input.TryGetData("Type", out var node) && node != null)
				result.Type = (VariableValueType)node.GetInt();
			if (input.TryGetData("value", out node) && node != null)
				result.value = node.IsString ? node.GetString() : node.ToJson();
		}
		else
		{
			result.value = input.IsString ? input.GetString() : input.ToJson();
		}
		return result;
	}

	public float GetFloatValue(Context context = null)
	{
		if (Type == VariableValueType.Formular)
			throw new NotSupportedException("Formula " + value + ": formulas are not part of this build");
		return string.IsNullOrEmpty(value) ? 0 : float.Parse(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The value truncated toward zero.
	/// </summary>
	public int GetValue(Context context = null)
	{
		return (int)GetFloatValue(context);
	}

	public bool UpdateFormualrID(string oldID, string newID)
	{
		if (Type != VariableValueType.Formular || value != oldID)
			return false;
		value = newID;
		return true;
	}

	public override string ToString()
	{
		return value ?? string.Empty;
	}
}
