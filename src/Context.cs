using System.Collections.Generic;

/// <summary>
/// The arguments a trigger evaluation runs with, keyed by ContextArgType: ints, and objects (strings,
/// entities, lists). Enum* arguments are lists worked out during one evaluation; ClearCache drops them.
/// </summary>
public class Context
{
	public ulong CurModID;

	public bool Returned;

	public bool TriggerByEvent;

	private readonly Dictionary<ContextArgType, int> mIntArgMap = new Dictionary<ContextArgType, int>();

	private readonly Dictionary<ContextArgType, object> mObjectArgMap = new Dictionary<ContextArgType, object>();

	public void SetIntArg(ContextArgType type, int value)
	{
		mIntArgMap[type] = value;
	}

	public bool TryGetIntArg(ContextArgType type, out int value)
	{
		return mIntArgMap.TryGetValue(type, out value);
	}

	public void SetObjectArg(ContextArgType type, object value)
	{
		mObjectArgMap[type] = value;
	}

	/// <summary>
	/// The object argument as T, or default when it is missing or of another type.
	/// </summary>
	public T GetObjectArg<T>(ContextArgType type)
	{
		return mObjectArgMap.TryGetValue(type, out var value) && value is T typed ? typed : default;
	}

	public void ClearCache()
	{
		using (ListPool<ContextArgType>.Block(out var keys))
		{
			foreach (var key in mObjectArgMap.Keys)
				if (key.ToString().StartsWith("Enum"))
					keys.Add(key);
			foreach (var key in keys)
				mObjectArgMap.Remove(key);
		}
	}

	public void CopyFrom(Context src)
	{
		Clear();
		foreach (var kv in src.mIntArgMap)
			mIntArgMap[kv.Key] = kv.Value;
		foreach (var kv in src.mObjectArgMap)
			mObjectArgMap[kv.Key] = kv.Value;
		CurModID = src.CurModID;
		TriggerByEvent = src.TriggerByEvent;
	}

	public void Clear()
	{
		mIntArgMap.Clear();
		mObjectArgMap.Clear();
		CurModID = 0;
		Returned = false;
		TriggerByEvent = false;
	}
}
