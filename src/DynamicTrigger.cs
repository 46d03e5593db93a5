using System.Collections.Generic;

/// <summary>
/// A per-save instance of a trigger listening to its own events; mRegistedEventKey[i] is the key of mEvents[i].
/// </summary>
public class DynamicTrigger
{
	public ulong ModID;

	public int ID;

	public string TriggerID;

	public List<CustomFunction> mEvents;

	public List<string> mRegistedEventKey;
}
