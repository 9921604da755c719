/*
 * Typed counterparts of EventManager for one, two and three event arguments. Each converts the
 * GAME_EVENTS value with EventManager.GetStringFromEnum and forwards it to the Messenger class of
 * the same arity. Because the key is only the enum name, in Messenger<T, U> and Messenger<T, U, V>
 * a stored delegate of another type makes Broadcast throw.
 */
using UnityEngine;

    public static class EventManager<T>
    {
        public static void AddListener(GAME_EVENTS gameEvent, Callback<T> callback)
        {
            // Uses the same key scheme as the non-generic EventManager, so event names are
            // identical across all arities.
            Messenger<T>.AddListener(EventManager.GetStringFromEnum(gameEvent), callback);
        }

        public static void RemoveListener(GAME_EVENTS gameEvent, Callback<T> callback)
        {
            Messenger<T>.RemoveListener(EventManager.GetStringFromEnum(gameEvent), callback);
        }

        public static void Broadcast(GAME_EVENTS gameEvent, T arg1)
        {
            Messenger<T>.Broadcast(EventManager.GetStringFromEnum(gameEvent), arg1);
        }

        /// <summary>
        /// Only this EventManager&lt;T&gt; overload logs. arg1.ToString() runs first, so a null
        /// reference-type argument throws before anything is broadcast.
        /// </summary>
        public static void Broadcast(GAME_EVENTS gameEvent, T arg1, MessengerMode mode)
        {
            Debug.Log("Message Broadcast: " + gameEvent.ToString() + "<" + arg1.ToString() + ">");
            Messenger<T>.Broadcast(EventManager.GetStringFromEnum(gameEvent), arg1, mode);
        }
    }

    public static class EventManager<T, U>
    {
        public static void AddListener(GAME_EVENTS gameEvent, Callback<T, U> callback)
        {
            Messenger<T, U>.AddListener(EventManager.GetStringFromEnum(gameEvent), callback);
        }

        public static void RemoveListener(GAME_EVENTS gameEvent, Callback<T, U> callback)
        {
            Messenger<T, U>.RemoveListener(EventManager.GetStringFromEnum(gameEvent), callback);
        }

        /// <summary>
        /// Neither EventManager&lt;T, U&gt; broadcast logs, unlike the one- and three-argument
        /// forms.
        /// </summary>
        public static void Broadcast(GAME_EVENTS gameEvent, T arg1, U arg2)
        {
            Messenger<T, U>.Broadcast(EventManager.GetStringFromEnum(gameEvent), arg1, arg2);
        }

        public static void Broadcast(GAME_EVENTS gameEvent, T arg1, U arg2, MessengerMode mode)
        {
            Messenger<T, U>.Broadcast(EventManager.GetStringFromEnum(gameEvent), arg1, arg2, mode);
        }
    }

    public static class EventManager<T, U, V>
    {
        public static void AddListener(GAME_EVENTS gameEvent, Callback<T, U, V> callback)
        {
            Messenger<T, U, V>.AddListener(EventManager.GetStringFromEnum(gameEvent), callback);
        }

        public static void RemoveListener(GAME_EVENTS gameEvent, Callback<T, U, V> callback)
        {
            Messenger<T, U, V>.RemoveListener(EventManager.GetStringFromEnum(gameEvent), callback);
        }

        /// <summary>
        /// Both three-argument broadcasts log every argument with ToString(), so any null
        /// reference-type argument throws before the broadcast.
        /// </summary>
        public static void Broadcast(GAME_EVENTS gameEvent, T arg1, U arg2, V arg3)
        {
            Debug.Log("Message Broadcast: " + gameEvent.ToString() + "<" + arg1.ToString() + "," + arg2.ToString() + "," + arg3.ToString() + ">");
            Messenger<T, U, V>.Broadcast(EventManager.GetStringFromEnum(gameEvent), arg1, arg2, arg3);
        }

        public static void Broadcast(GAME_EVENTS gameEvent, T arg1, U arg2, V arg3, MessengerMode mode)
        {
            Debug.Log("Message Broadcast: " + gameEvent.ToString() + "<" + arg1.ToString() + "," + arg2.ToString() + "," + arg3.ToString() + ">");
            Messenger<T, U, V>.Broadcast(EventManager.GetStringFromEnum(gameEvent), arg1, arg2, arg3, mode);
        }
    }
