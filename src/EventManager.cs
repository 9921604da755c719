/*
 * Forwards GAME_EVENTS subscriptions and broadcasts to the no-argument Messenger, keyed by the
 * enum member's name.
 */
using System;

    public static class EventManager
    {
        public static void AddListener(GAME_EVENTS gameEvent, Callback callback)
        {
            Messenger.AddListener(GetStringFromEnum(gameEvent), callback);
        }

        public static void RemoveListener(GAME_EVENTS gameEvent, Callback callback)
        {
            Messenger.RemoveListener(GetStringFromEnum(gameEvent), callback);
        }

        public static void Broadcast(GAME_EVENTS gameEvent)
        {
            Messenger.Broadcast(GetStringFromEnum(gameEvent));
        }

        public static void Broadcast(GAME_EVENTS gameEvent, MessengerMode mode)
        {
            Messenger.Broadcast(GetStringFromEnum(gameEvent), mode);
        }

        public static string GetStringFromEnum(GAME_EVENTS gameEvent)
        {
            // Enum.GetName returns null for values with no named member, and members that share a
            // numeric value yield one name, so they share listeners.
            return Enum.GetName(typeof(GAME_EVENTS), gameEvent);
        }
    }
