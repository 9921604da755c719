/*
 * Messenger Generic
 * 
 * These Generic Messenger classes allow you to broadcast an Event while associating 
 * up to three arguments of any type.
 * 
 * Similarly to the Messenger class, you must <T,> or <T,U> or <T,U,V> explicitly 
 * when adding a Listener or Broadcasting an Event
 * e.g. Messenger<int,int,int>.AddListener( "new stats", StatsHandler );
 * 
 */
using System.Collections.Generic;

//Generic Messenger /w 2 arguments
public static class Messenger<T, U> {
	/// <summary>
	/// Both arities share MessengerInternal's table, so one event name holds one delegate type,
	/// whichever class registered it.
	/// </summary>
	static Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable;
	
	public static void AddListener(string eventType, Callback<T, U> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		
		// The indexer read throws if eventType has no entry, so OnListenerAdding must run first.
		// The direct cast throws when the stored delegate has another signature.
		eventTable[eventType] = (Callback<T, U>)eventTable[eventType] + handler;
	}
	public static void RemoveListener(string eventType, Callback<T, U> handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		
		// Removing the last handler leaves null in the table, and OnListenerRemoved runs after
		// this so it sees that.
		eventTable[eventType] = (Callback<T, U>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}
	
	//BROADCAST With AUTO cleanup
	public static void Broadcast(string eventType, T arg1, U arg2) {
		Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
	}
	
	//BROADCAST with SPECIFIC CLEANUP STRATEGY
	public static void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		System.Delegate cachedDelegate;
		if (eventTable.TryGetValue(eventType, out cachedDelegate)) { //avoids "key not found" exception and having to call eventTable[key] twice
			// An entry left null by removal also fails this cast and throws below.
			Callback<T, U> callback = cachedDelegate as Callback<T, U>;
			if (callback != null) {
				// Handlers run in the order they were added, and one that throws stops the rest.
				callback(arg1, arg2);
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}

//Generic Messenger /w 3 arguments
public static class Messenger<T, U, V> {
	/// <summary>
	/// This uses the same shared table as the two-argument class.
	/// </summary>
	static Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable;
	
	public static void AddListener(string eventType, Callback<T, U, V> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		
		eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] + handler; //C#'s native event handler will not work because the member of this class is static, so I am reinventing the wheel here.
	}
	public static void RemoveListener(string eventType, Callback<T, U, V> handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		
		eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}
	
	//BROADCAST With AUTO cleanup
	public static void Broadcast(string eventType, T arg1, U arg2, V arg3) {
		Broadcast(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
	}
	
	//BROADCAST with SPECIFIC CLEANUP STRATEGY
	public static void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		System.Delegate cachedDelegate;
		if (eventTable.TryGetValue(eventType, out cachedDelegate)) { //avoids "key not found" exception and having to call eventTable[key] twice
			Callback<T, U, V> callback = cachedDelegate as Callback<T, U, V>;
			if (callback != null) {
				callback(arg1, arg2, arg3);
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}
