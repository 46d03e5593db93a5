/*
 * At InitModel, reflection binds each CustomFunctionType name to a private instance method of this
 * class that takes (CustomFunction, Context) and returns FunctionReturnData. Names without such a
 * method are left out and later execute to an empty result. LoadInfo then fills the config maps,
 * logging on failure and falling back to empty maps so lookups never hit null. Evaluation passes
 * FunctionReturnData objects through a shared pool: GetReturnData hands one out, and every
 * consumer recycles it after reading, as the GetArg helpers do.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The part of FunctionModel that loads the function configs, registers the private methods (the
/// actions of FunctionModel.cs, the conditions and getters below) by their CustomFunctionType names,
/// and dispatches CustomFunction.Execute to them.
/// </summary>
public partial class FunctionModel : ModelBase<FunctionModel>, IModel
{
	private ILogService mLogService;

	private Dictionary<string, FunctionConfig> mFunctionConfigMap = new Dictionary<string, FunctionConfig>();

	private Dictionary<string, FunctionArgConfig> mFunctionArgConfigMap = new Dictionary<string, FunctionArgConfig>();

	/// <summary>
	/// Keyed by enum name; filled once in InitModel and read by Execute.
	/// </summary>
	private readonly Dictionary<string, Func<CustomFunction, Context, FunctionReturnData>> mFunctionMap = new Dictionary<string, Func<CustomFunction, Context, FunctionReturnData>>();

	/// <summary>
	/// A stack of cleared return data with no size limit, reused across all function evaluations.
	/// </summary>
	private readonly Stack<FunctionReturnData> mReturnDataPool = new Stack<FunctionReturnData>();

	void IModel.InitModel(ILogService logService)
	{
		mLogService = logService;
		mName = "Function";
		foreach (var name in Enum.GetNames(typeof(CustomFunctionType)))
		{
			// The lookup matches the exact signature, so an overload with other parameters, or a
			// public method of the same name, is not found.
			var info = typeof(FunctionModel).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(CustomFunction), typeof(Context) }, null);
			if (info != null && info.ReturnType == typeof(FunctionReturnData))
				mFunctionMap[name] = (Func<CustomFunction, Context, FunctionReturnData>)Delegate.CreateDelegate(typeof(Func<CustomFunction, Context, FunctionReturnData>), this, info);
		}
	}

	void IModel.LoadInfo()
	{
		var dataManager = Singleton<DataManager>.Instance;
		mFunctionConfigMap = dataManager.Load<Dictionary<string, FunctionConfig>>(GameDataDirType.Function + "/Functions", DataType.Game);
		mFunctionArgConfigMap = dataManager.Load<Dictionary<string, FunctionArgConfig>>(GameDataDirType.FunctionArg + "/FunctionArgs", DataType.Game);
		// The error is logged before the null fallback, so a failed load is reported but still
		// leaves usable empty maps.
		if (mFunctionConfigMap == null || mFunctionArgConfigMap == null)
			mLogService.LogError(mName + "读取游戏数据失败。");
		mFunctionConfigMap ??= new Dictionary<string, FunctionConfig>();
		mFunctionArgConfigMap ??= new Dictionary<string, FunctionArgConfig>();
	}

	public FunctionConfig GetFunctionConfig(string funcType)
	{
		// A null key would make TryGetValue throw, so it is checked first and treated as missing.
		if (funcType != null && mFunctionConfigMap.TryGetValue(funcType, out var config))
			return config;
		return null;
	}

	public FunctionArgConfig GetFunctionArgConfig(string argType)
	{
		if (argType != null && mFunctionArgConfigMap.TryGetValue(argType, out var config))
			return config;
		return null;
	}

	/// <summary>
	/// A linear scan over all configs; the result follows the dictionary's enumeration order.
	/// </summary>
	public List<string> GetFuncListByReturnType(string returnType)
	{
		var list = new List<string>();
		foreach (var kv in mFunctionConfigMap)
			if (kv.Value.ReturnType == returnType)
				list.Add(kv.Key);
		return list;
	}

	/// <summary>
	/// Runs the function's registered method. A function with no method gives an empty result.
	/// </summary>
	public FunctionReturnData Execute(CustomFunction function, Context context)
	{
		if (function.FuncType != null && mFunctionMap.TryGetValue(function.FuncType, out var func))
			return func(function, context);
		// The fallback also comes from the pool, so callers can recycle every result the same way.
		return GetReturnData();
	}

	public FunctionReturnData GetReturnData()
	{
		return mReturnDataPool.Count > 0 ? mReturnDataPool.Pop() : new FunctionReturnData();
	}

	public void RecycleReturnData(FunctionReturnData data)
	{
		if (data == null)
			return;
		// Clearing before the push means the next GetReturnData starts empty.
		data.Clear();
		mReturnDataPool.Push(data);
	}

	private int GetArgIntValue(CustomFunction function, int index, Context context)
	{
		var data = function.GetArg(index).GetValue(context);
		// The value is read before recycling, because Clear wipes the data.
		int value = data.IntValue;
		RecycleReturnData(data);
		return value;
	}

	private float GetArgFloatValue(CustomFunction function, int index, Context context)
	{
		var data = function.GetArg(index).GetValue(context);
		float value = data.FloatValue;
		RecycleReturnData(data);
		return value;
	}

	private bool GetArgBoolValue(CustomFunction function, int index, Context context)
	{
		var data = function.GetArg(index).GetValue(context);
		bool value = data.BoolValue;
		RecycleReturnData(data);
		return value;
	}

	private T GetArgObjectValue<T>(CustomFunction function, int index, Context context) where T : class
	{
		var data = function.GetArg(index).GetValue(context);
		// A value of another type gives null rather than throwing, because "as" is used.
		var value = data.ObjectValue as T;
		RecycleReturnData(data);
		return value;
	}

	/// <summary>
	/// Whether the countdown flag named by arg 0 is set.
	/// </summary>
	private FunctionReturnData CheckCountdownFlag(CustomFunction function, Context context)
	{
		var data = GetReturnData();
		// Arg 0 is read as a string, and a non-string value passes null on.
		data.BoolValue = TriggerModel.Instance.HasCountdownFlag(GetArgObjectValue<string>(function, 0, context));
		return data;
	}

	/// <summary>
	/// The context's target battle entity, as the effect code sets it.
	/// </summary>
	private FunctionReturnData TargetBattleEntity(CustomFunction function, Context context)
	{
		var data = GetReturnData();
		data.ObjectValue = context.GetObjectArg<BattleEntity>(ContextArgType.TargetBattleEntity);
		return data;
	}

	/// <summary>
	/// Splits a full region ID "mapID/regionID", as position IDs are written.
	/// </summary>
	private bool TrySplitMapRegion(string fullID, out string mapID, out string regionID)
	{
		mapID = regionID = null;
		// Null or empty input is treated as not found.
		int index = string.IsNullOrEmpty(fullID) ? -1 : fullID.IndexOf('/');
		// A slash at index 0 is also rejected, since the map part would be empty; "a/b/c" splits
		// at the first slash into map "a" and region "b/c".
		if (index <= 0)
			return false;
		mapID = fullID.Substring(0, index);
		regionID = fullID.Substring(index + 1);
		return true;
	}
}
