using System;
using System.Collections.Generic;

/// <summary>
/// The one event table behind every Messenger arity, and the checks they all share. An event name
/// holds one delegate type: a handler of another signature is refused when it is added.
/// </summary>
static public class MessengerInternal {
	static public readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	// A broadcast that names no mode requires a listener; callers that may go unheard pass
	// DONT_REQUIRE_LISTENER.
	public const MessengerMode DEFAULT_MODE = MessengerMode.REQUIRE_LISTENER;

	/// <summary>
	/// Makes the entry on first use; a handler whose type differs from the stored one throws.
	/// </summary>
	static public void OnListenerAdding(string eventType, Delegate listenerBeingAdded) {
		if (!eventTable.ContainsKey(eventType)) {
			eventTable.Add(eventType, null);
		}

		Delegate d = eventTable[eventType];
		if (d != null && d.GetType() != listenerBeingAdded.GetType()) {
			throw new ListenerException(string.Format("Attempting to add listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being added has type {2}", eventType, d.GetType().Name, listenerBeingAdded.GetType().Name));
		}
	}

	/// <summary>
	/// Removing from an event nobody listens to, or with another signature, throws: it means an
	/// add and a remove do not pair up.
	/// </summary>
	static public void OnListenerRemoving(string eventType, Delegate listenerBeingRemoved) {
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d) || d == null) {
			throw new ListenerException(string.Format("Attempting to remove listener for event type {0} but the messenger has no listener for it.", eventType));
		}
		if (d.GetType() != listenerBeingRemoved.GetType()) {
			throw new ListenerException(string.Format("Attempting to remove listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being removed has type {2}", eventType, d.GetType().Name, listenerBeingRemoved.GetType().Name));
		}
	}

	/// <summary>
	/// Drops an entry whose last handler went, so the event counts as unheard again.
	/// </summary>
	static public void OnListenerRemoved(string eventType) {
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d) && d == null) {
			eventTable.Remove(eventType);
		}
	}

	static public void OnBroadcasting(string eventType, MessengerMode mode) {
		if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType)) {
			throw new BroadcastException(string.Format("Broadcasting message {0} but no listener found.", eventType));
		}
	}

	static public BroadcastException CreateBroadcastSignatureException(string eventType) {
		return new BroadcastException(string.Format("Broadcasting message {0} but listeners have a different signature than the broadcaster.", eventType));
	}

	public class BroadcastException : Exception {
		public BroadcastException(string msg) : base(msg) {
		}
	}

	public class ListenerException : Exception {
		public ListenerException(string msg) : base(msg) {
		}
	}
}
