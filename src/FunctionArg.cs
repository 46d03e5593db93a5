/*
 * Holds one CustomFunction argument as a raw ValueType int with one field for each possible kind;
 * only the field matching the type is meaningful. The argument moves between JSON and memory
 * through Convert and Export and takes its defaults from FunctionModel's arg configs. At run time
 * it is evaluated into a FunctionReturnData drawn from FunctionModel's pool, which the caller then
 * owns and must recycle, as the GetArg value helpers in FunctionModel do.
 */
using System.Collections;
using System.Globalization;
using LitJson;

/// <summary>
/// One argument of a CustomFunction: a constant of its FunctionValueType, a nested function, or the
/// ID of a trigger variable. GetValue evaluates it into a pooled FunctionReturnData.
/// </summary>
public class FunctionArg
{
	/// <summary>
	/// The position of this argument in the owner function's parameter list; Validate uses it to
	/// index ParamList.
	/// </summary>
	public int ParamIndex;

	/// <summary>
	/// Read as a FunctionValueType cast; values outside the enum fall into the string branches.
	/// </summary>
	public int ValueType;

	public int IntValue;

	public float FloatValue;

	public bool BoolValue;

	public string StringValue;

	public CustomFunction FunctionValue;

	public static FunctionArg Convert(IJsonWrapper input)
	{
		var arg = new FunctionArg();
		// Missing keys leave fields at their defaults, so partial JSON still yields an arg, with
		// ValueType 0 when that key is absent.
		if (input.TryGetData("ParamIndex", out var node))
			arg.ParamIndex = node.GetInt();
		if (input.TryGetData("ValueType", out node))
			arg.ValueType = node.GetInt();
		if (input.TryGetData("IntValue", out node))
			arg.IntValue = node.GetInt();
		if (input.TryGetData("FloatValue", out node))
			arg.FloatValue = node.IsDouble ? (float)node.GetDouble() : node.GetInt();
		if (input.TryGetData("BoolValue", out node))
			arg.BoolValue = node.GetBoolean();
		if (input.TryGetData("StringValue", out node))
			arg.StringValue = node?.GetString();
		if (input.TryGetData("FunctionValue", out node))
			arg.FunctionValue = CustomFunction.Convert(node);
		return arg;
	}

	/// <summary>
	/// Writes the index, the value type and only the value that type uses.
	/// </summary>
	public static void Export(FunctionArg arg, JsonStreamWriter writer)
	{
		writer.WriteObjectStart();
		writer.WritePropertyName("ParamIndex");
		writer.Write(arg.ParamIndex);
		writer.WritePropertyName("ValueType");
		writer.Write(arg.ValueType);
		// Fields for other kinds are not written, so an Export followed by Convert resets them to
		// their defaults.
		switch ((FunctionValueType)arg.ValueType)
		{
			case FunctionValueType.Function:
				// A null nested function writes no FunctionValue key, and Convert then leaves it
				// null.
				if (arg.FunctionValue != null)
				{
					writer.WritePropertyName("FunctionValue");
					arg.FunctionValue.Export(writer);
				}
				break;
			case FunctionValueType.Int:
				writer.WritePropertyName("IntValue");
				writer.Write(arg.IntValue);
				break;
			case FunctionValueType.Float:
				writer.WritePropertyName("FloatValue");
				writer.Write(arg.FloatValue);
				break;
			case FunctionValueType.Bool:
				writer.WritePropertyName("BoolValue");
				writer.Write(arg.BoolValue);
				break;
			// Every other type, including Variable, is written as StringValue, which for a
			// variable holds its ID.
			default:
				writer.WritePropertyName("StringValue");
				writer.Write(arg.StringValue);
				break;
		}
		writer.WriteObjectEnd();
	}

	public static FunctionArg Get(FunctionArgConfig config, int paramIndex)
	{
		// A null config makes the arg a Function-typed slot with no function in it yet.
		return new FunctionArg
		{
			ParamIndex = paramIndex,
			ValueType = config != null ? config.ValueType : (int)FunctionValueType.Function,
		};
	}

	/// <summary>
	/// Sets the default value of the arg type's config.
	/// </summary>
	public void InitArg(string argType, CustomFunction owner)
	{
		var config = SingletonMonoBehaviour<FunctionModel>.Instance.GetFunctionArgConfig(argType);
		// A missing config or default yields an empty string, which fails every TryParse and
		// leaves 0, 0f or false.
		string value = config?.DefaultValue ?? "";
		switch ((FunctionValueType)ValueType)
		{
			case FunctionValueType.Int:
				int.TryParse(value, out IntValue);
				break;
			case FunctionValueType.Float:
				// Uses the invariant culture, so "1.5" parses the same on every locale and matches
				// ToDesc's output.
				float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out FloatValue);
				break;
			case FunctionValueType.Bool:
				bool.TryParse(value, out BoolValue);
				break;
			case FunctionValueType.Function:
				// A function default is never read from the config; the slot is simply emptied.
				FunctionValue = null;
				break;
			default:
				StringValue = value;
				break;
		}
	}

	public string ToDesc(CustomFunction owner, bool showFilterColor)
	{
		switch ((FunctionValueType)ValueType)
		{
			case FunctionValueType.Function:
				// A nested description is wrapped in parentheses, and an empty slot shows "?".
				return FunctionValue != null ? "(" + FunctionValue.ToDesc(false, showFilterColor) + ")" : "?";
			case FunctionValueType.Int:
				return IntValue.ToString();
			case FunctionValueType.Float:
				return FloatValue.ToString(CultureInfo.InvariantCulture);
			case FunctionValueType.Bool:
				return BoolValue.ToString();
			case FunctionValueType.Variable:
				// Shows the variable's name rather than its stored ID.
				return SingletonMonoBehaviour<TriggerModel>.Instance.GetVariableName(StringValue);
			default:
				return StringValue;
		}
	}

	/// <summary>
	/// A function arg must hold a valid function returning its parameter's type; a variable arg a known variable.
	/// </summary>
	public bool Validate(CustomFunction owner)
	{
		var functionModel = SingletonMonoBehaviour<FunctionModel>.Instance;
		switch ((FunctionValueType)ValueType)
		{
			case FunctionValueType.Function:
				if (FunctionValue == null || !FunctionValue.Validate())
					return false;
				// Requires the owner's FuncType to have a config with at least ParamIndex + 1
				// parameters.
				var param = functionModel.GetFunctionConfig(owner.FuncType).ParamList[ParamIndex];
				var config = functionModel.GetFunctionConfig(FunctionValue.FuncType);
				// Passes when the nested function's return type equals the parameter's type name,
				// or when the parameter accepts Any.
				return param.ArgType == config.ReturnType || param.ArgType == FunctionArgType.Any.ToString();
			case FunctionValueType.Variable:
				return SingletonMonoBehaviour<TriggerModel>.Instance.GetVariableInfo(StringValue) != null;
			default:
				return true;
		}
	}

	public FunctionReturnData GetValue(Context context)
	{
		var functionModel = SingletonMonoBehaviour<FunctionModel>.Instance;
		if (ValueType == (int)FunctionValueType.Function)
			return FunctionValue != null ? FunctionValue.Execute(context) ?? functionModel.GetReturnData() : functionModel.GetReturnData();
		var data = functionModel.GetReturnData();
		switch ((FunctionValueType)ValueType)
		{
			case FunctionValueType.Int:
				data.IntValue = IntValue;
				data.FloatValue = IntValue;
				break;
			case FunctionValueType.Float:
				data.FloatValue = FloatValue;
				// Both numeric fields are filled so that either reader gets a value; a float 2.7
				// reads as int 2, truncated toward zero.
				data.IntValue = (int)FloatValue;
				break;
			case FunctionValueType.Bool:
				data.BoolValue = BoolValue;
				break;
			case FunctionValueType.Variable:
				// The trigger model writes the variable's current value into the pooled data.
				SingletonMonoBehaviour<TriggerModel>.Instance.GetVariableValue(StringValue, data);
				break;
			default:
				// Strings and any other kinds go out as ObjectValue, which is read through
				// GetArgObjectValue<string>.
				data.ObjectValue = StringValue;
				break;
		}
		return data;
	}
}
