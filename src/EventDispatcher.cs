/*
 * Maps event names to lists of delegates. Add creates a list the first time a name is used. Each
 * Broadcast overload walks a snapshot of that list and calls only the delegates that can be cast
 * to the overload's Action type, so a listener added as Action<int> never hears Broadcast<long> on
 * the same name. The Events.EventType overloads use the enum's ToString name, so an enum event and
 * a string event with the same name share listeners.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Game-wide events by name. A broadcast reaches the listeners added under the same name with the
/// same argument types.
/// </summary>
public static class EventDispatcher
{
	private static readonly Dictionary<string, List<Delegate>> sListenerMap = new Dictionary<string, List<Delegate>>();

	private static void Add(string eventName, Delegate listener)
	{
		if (!sListenerMap.TryGetValue(eventName, out var list))
			sListenerMap[eventName] = list = new List<Delegate>();
		// Duplicates are not checked, so adding the same delegate twice makes it run twice per
		// broadcast.
		list.Add(listener);
	}

	private static void Remove(string eventName, Delegate listener)
	{
		if (sListenerMap.TryGetValue(eventName, out var list))
			list.Remove(listener);
	}

	private static IEnumerable<T> Listeners<T>(string eventName) where T : Delegate
	{
		if (!sListenerMap.TryGetValue(eventName, out var list))
			yield break;
		// ToArray copies the list, so listeners can add or remove listeners during a broadcast
		// without breaking the loop; those changes take effect on the next broadcast.
		foreach (var listener in list.ToArray())
			if (listener is T typed)
				yield return typed;
	}

	public static void AddListener(string eventName, Action listener) { Add(eventName, listener); }
	public static void AddListener<T>(string eventName, Action<T> listener) { Add(eventName, listener); }
	public static void AddListener<T1, T2>(string eventName, Action<T1, T2> listener) { Add(eventName, listener); }
	public static void AddListener<T1, T2, T3>(string eventName, Action<T1, T2, T3> listener) { Add(eventName, listener); }

	public static void RemoveListener(string eventName, Action listener) { Remove(eventName, listener); }
	public static void RemoveListener<T>(string eventName, Action<T> listener) { Remove(eventName, listener); }
	public static void RemoveListener<T1, T2>(string eventName, Action<T1, T2> listener) { Remove(eventName, listener); }
	public static void RemoveListener<T1, T2, T3>(string eventName, Action<T1, T2, T3> listener) { Remove(eventName, listener); }
	public static void AddListener<T1, T2, T3>(Events.EventType eventType, Action<T1, T2, T3> listener) { Add(eventType.ToString(), listener); }
	public static void RemoveListener<T1, T2, T3>(Events.EventType eventType, Action<T1, T2, T3> listener) { Remove(eventType.ToString(), listener); }
	public static void Broadcast<T1, T2, T3>(Events.EventType eventType, T1 arg1, T2 arg2, T3 arg3) { Broadcast(eventType.ToString(), arg1, arg2, arg3); }

	public static void Broadcast(string eventName)
	{
		foreach (var listener in Listeners<Action>(eventName)) listener();
	}

	public static void Broadcast<T>(string eventName, T arg)
	{
		foreach (var listener in Listeners<Action<T>>(eventName)) listener(arg);
	}

	public static void Broadcast<T1, T2>(string eventName, T1 arg1, T2 arg2)
	{
		foreach (var listener in Listeners<Action<T1, T2>>(eventName)) listener(arg1, arg2);
	}

	public static void Broadcast<T1, T2, T3>(string eventName, T1 arg1, T2 arg2, T3 arg3)
	{
		foreach (var listener in Listeners<Action<T1, T2, T3>>(eventName)) listener(arg1, arg2, arg3);
	}

	public static void AddListener(Events.EventType eventType, Action listener) { Add(eventType.ToString(), listener); }

	public static void Broadcast(Events.EventType eventType)
	{
		Broadcast(eventType.ToString());
	}
}
