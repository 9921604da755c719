/*
 * Messenger Generic /w 1 argument
 * 
 * Same as Messenger, with one argument of any type given explicitly.
 * e.g. Messenger<int>.AddListener( "new score", OnScore );
 * 
 */
using System.Collections.Generic;

//Generic Messenger /w 1 argument
public static class Messenger<T> {
	/// <summary>
	/// Shares MessengerInternal's table with the other arities.
	/// </summary>
	static Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable;
	
	public static void AddListener(string eventType, Callback<T> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T>)eventTable[eventType] + handler;
	}
	public static void RemoveListener(string eventType, Callback<T> handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}
	
	//BROADCAST With AUTO cleanup
	public static void Broadcast(string eventType, T arg1) {
		Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
	}
	
	//BROADCAST with SPECIFIC CLEANUP STRATEGY
	public static void Broadcast(string eventType, T arg1, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		System.Delegate cachedDelegate;
		if (eventTable.TryGetValue(eventType, out cachedDelegate)) {
			Callback<T> callback = cachedDelegate as Callback<T>;
			if (callback != null) {
				callback(arg1);
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}
