// Stand-in for Unity's ScriptableObject (UnityEngine): a data object not attached to a GameObject.
using System;

namespace UnityEngine {
	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) {
			ScriptableObject s = (ScriptableObject)Activator.CreateInstance(type, true);
			Messages.Call(s, "Awake");
			Messages.Call(s, "OnEnable");
			return s;
		}
	}
}
