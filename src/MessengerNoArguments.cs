/*
 * Messenger
 * 
 * Broadcasts an Event with no arguments to every listener added under its name.
 * e.g. Messenger.AddListener( "game over", OnGameOver );
 *      Messenger.Broadcast( "game over" );
 * 
 */
using System.Collections.Generic;

//Messenger /w no arguments
public static class Messenger {
	/// <summary>
	/// Shares MessengerInternal's table with the generic classes.
	/// </summary>
	static Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable;
	
	public static void AddListener(string eventType, Callback handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback)eventTable[eventType] + handler;
	}
	public static void RemoveListener(string eventType, Callback handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}
	
	//BROADCAST With AUTO cleanup
	public static void Broadcast(string eventType) {
		Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
	}
	
	//BROADCAST with SPECIFIC CLEANUP STRATEGY
	public static void Broadcast(string eventType, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		System.Delegate cachedDelegate;
		if (eventTable.TryGetValue(eventType, out cachedDelegate)) {
			Callback callback = cachedDelegate as Callback;
			if (callback != null) {
				callback();
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}
