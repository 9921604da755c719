// Stand-in for Unity's Object (UnityEngine): names, Instantiate, Destroy at the end of the frame,
// DontDestroyOnLoad, FindObjectOfType, and the rule that a destroyed object equals null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			// Unity also accepts a Component here and returns the matching component of the cloned
			// GameObject. This stub casts to GameObject, so any other Object throws
			// InvalidCastException, as the positioned overload does in Cloner.
			Transform t = ((GameObject)original).transform;
			return Cloner.Instantiate(original, t.position, t.rotation);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj != null) EngineHost.QueueDestroy(obj, t); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object {
			Object[] all = FindObjectsOfType(typeof(T));
			T[] r = new T[all.Length];
			for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
			return r;
		}
		// Live scene objects on active GameObjects, in creation order.
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> r = new List<Object>();
			foreach (GameObject go in EngineHost.scene) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) r.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
			}
			return r.ToArray();
		}
	}

	// Instantiate: clones a GameObject hierarchy, remapping references inside it to the clones.
	internal static class Cloner {
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, bool> plain = new Dictionary<Type, bool>();

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject src = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			EngineHost.BeginSuppress();
			try {
				GameObject root = Tree(src, null, map, pairs);
				// Unity stores a plain serializable class inline, so two fields sharing one
				// instance get separate copies in the clone. This memo keeps them sharing a single
				// copy.
				Dictionary<object, object> memo = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map, memo);
				root.name = src.name + "(Clone)";
				root.transform.localPosition = position;
				root.transform.localRotation = rotation;
				foreach (KeyValuePair<Component, Component> p in pairs) EngineHost.ComponentAdded(p.Value);
			} finally {
				EngineHost.EndSuppress();
			}
			return map[original];
		}

		static GameObject Tree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs) {
			GameObject g = new GameObject(src.name);
			g.layer = src.layer;
			g.tag = src.tag;
			g.activeSelfFlag = src.activeSelfFlag;
			Transform t = g.transform, st = src.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null) t.AttachSilently(parent);
			map[src] = g;
			map[st] = t;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in st.children) Tree(child.gameObject, t, map, pairs);
			return g;
		}

		// Scripts keep Unity's serialized fields (public or [SerializeField]); engine parts keep all fields.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map, Dictionary<object, object> memo) {
			bool script = src is MonoBehaviour;
			if (src is Behaviour) ((Behaviour)dst).enabledField = ((Behaviour)src).enabledField;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
					if (!script || Serialized(f)) f.SetValue(dst, Copy(f.GetValue(src), map, memo));
		}

		static bool Serialized(FieldInfo f) {
			return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType);
		}
		static bool Serializable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine") return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			// A List of Lists passes this check and is copied, while Unity does not serialize
			// nested lists and leaves that field of the clone as its constructor made it.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
		}

		static bool Plain(Type t) {
			bool r;
			if (plain.TryGetValue(t, out r)) return r;
			r = t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t.IsPointer;
			if (!r && t.IsValueType) {
				r = true;
				for (Type x = t; x != null && x != typeof(ValueType); x = x.BaseType)
					foreach (FieldInfo f in x.GetFields(Flags)) if (f.FieldType != t && !Plain(f.FieldType)) r = false;
			}
			return plain[t] = r;
		}

		static object Copy(object v, Dictionary<Object, Object> map, Dictionary<object, object> memo) {
			// A null field of a serializable class type stays null here, while Unity's serializer
			// gives the clone a new instance for it.
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object r; return map.TryGetValue(o, out r) ? r : o; }
			Type t = v.GetType();
			if (Plain(t) || v is Delegate || v is MemberInfo) return v;
			object done;
			if (!t.IsValueType && memo.TryGetValue(v, out done)) return done;
			if (t.IsArray) {
				Array a = (Array)v, n = (Array)a.Clone();
				memo[v] = n;
				if (a.Rank == 1 && !Plain(t.GetElementType()))
					for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, memo), i);
				return n;
			}
			if (v is IDictionary) {
				IDictionary d = (IDictionary)Activator.CreateInstance(t);
				memo[v] = d;
				foreach (DictionaryEntry e in (IDictionary)v) d[Copy(e.Key, map, memo)] = Copy(e.Value, map, memo);
				return d;
			}
			object c = t.IsValueType ? v : RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType) memo[v] = c;
			for (Type x = t; x != null; x = x.BaseType)
				foreach (FieldInfo f in x.GetFields(Flags)) f.SetValue(c, Copy(f.GetValue(v), map, memo));
			return c;
		}
	}
}
