// Stand-in for Unity's ScriptableObject (UnityEngine): a data object not attached to a GameObject.
using System;

namespace UnityEngine {
	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject {
			T s = (T)Activator.CreateInstance(typeof(T), true);
			Messages.Call(s, "Awake");
			Messages.Call(s, "OnEnable");
			return s;
		}
	}
}
