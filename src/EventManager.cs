/*
 * Keeps one multicast delegate per event name. The add, remove and trigger overloads, for zero to
 * three arguments, all go through three private helpers. A trigger casts the stored delegate to
 * the Action type that matches its own arguments, so a listener hears only triggers with exactly
 * its parameter types.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 按事件名保存监听（同名的委托合并），触发没有监听的事件什么也不做
/// </summary>
public class EventManager
{
	private readonly Dictionary<string, Delegate> _events = new Dictionary<string, Delegate>();

	public void AddEventListener(string eventName, Action listener) { Add(eventName, listener); }
	public void AddEventListener<T>(string eventName, Action<T> listener) { Add(eventName, listener); }
	public void AddEventListener<T1, T2>(string eventName, Action<T1, T2> listener) { Add(eventName, listener); }
	public void AddEventListener<T1, T2, T3>(string eventName, Action<T1, T2, T3> listener) { Add(eventName, listener); }

	public void RemoveEventListener(string eventName, Action listener) { Remove(eventName, listener); }
	public void RemoveEventListener<T>(string eventName, Action<T> listener) { Remove(eventName, listener); }
	public void RemoveEventListener<T1, T2>(string eventName, Action<T1, T2> listener) { Remove(eventName, listener); }
	public void RemoveEventListener<T1, T2, T3>(string eventName, Action<T1, T2, T3> listener) { Remove(eventName, listener); }

	/// <summary>
	/// When the stored delegate has another type, the as-cast gives null and the trigger does
	/// nothing; for example, TriggerEvent("E") after AddEventListener&lt;string&gt;("E", …) calls
	/// no one.
	/// </summary>
	public void TriggerEvent(string eventName) { (Get(eventName) as Action)?.Invoke(); }
	public void TriggerEvent<T>(string eventName, T arg) { (Get(eventName) as Action<T>)?.Invoke(arg); }
	public void TriggerEvent<T1, T2>(string eventName, T1 arg1, T2 arg2) { (Get(eventName) as Action<T1, T2>)?.Invoke(arg1, arg2); }
	public void TriggerEvent<T1, T2, T3>(string eventName, T1 arg1, T2 arg2, T3 arg3) { (Get(eventName) as Action<T1, T2, T3>)?.Invoke(arg1, arg2, arg3); }

	private void Add(string eventName, Delegate listener)
	{
		// Delegate.Combine with a null first argument returns the listener itself. Combining a
		// different Action type under a name already in use throws ArgumentException, so each name
		// keeps one signature.
		_events[eventName] = Delegate.Combine(Get(eventName), listener);
	}

	private void Remove(string eventName, Delegate listener)
	{
		// Removing the last listener stores null instead of deleting the key, and Get and every
		// trigger treat that null the same as a missing entry.
		_events[eventName] = Delegate.Remove(Get(eventName), listener);
	}

	private Delegate Get(string eventName)
	{
		// On a miss, TryGetValue leaves listeners null.
		_events.TryGetValue(eventName, out Delegate listeners);
		return listeners;
	}
}
