// Stand-in for Unity's GameObject (UnityEngine): components, activation with Awake/OnEnable/OnDisable,
// tags and layers, Find, and SendMessage / BroadcastMessage by name.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true, isPrefab, keepOnLoad;
		readonly Transform _transform;
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			_transform = new Transform();
			_transform.go = this;
			components.Add(_transform);
			EngineHost.RegisterObject(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy {
			get { return activeSelfFlag && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) {
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy) EngineHost.HierarchyActiveChanged(this, !was);
		}
		/// <summary>
		/// Unity reports an error when the tag is not defined in the project's tag list. This stub
		/// only compares the strings.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		// Old shortcuts of Unity 4.
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			if (type == typeof(Transform)) return _transform;
			if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) { Debug.LogError("AddComponent: cannot add " + type.Name); return null; }
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			EngineHost.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component { return Collect<T>(false).ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type type) {
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in _transform.children) {
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return Collect<T>(true).ToArray(); }

		List<T> Collect<T>(bool deep, List<T> into = null) where T : Component {
			into = into ?? new List<T>();
			if (deep && !activeInHierarchy) return into;
			foreach (Component c in components) if (c is T) into.Add((T)c);
			if (deep) foreach (Transform child in _transform.children) child.gameObject.Collect(true, into);
			return into;
		}

		// Messages go to the MonoBehaviours of active objects.
		public void SendMessage(string methodName) { Send(methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Broadcast(methodName, null, false, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Broadcast(methodName, value, true, options); }

		void Send(string m, object v, bool hasArg, SendMessageOptions o) { NoReceiver(Deliver(m, v, hasArg), m, o); }
		void Broadcast(string m, object v, bool hasArg, SendMessageOptions o) {
			List<GameObject> all = new List<GameObject>();
			Gather(all);
			bool got = false;
			foreach (GameObject g in all) got |= g.Deliver(m, v, hasArg);
			NoReceiver(got, m, o);
		}
		void Gather(List<GameObject> all) {
			if (!activeInHierarchy) return;
			all.Add(this);
			foreach (Transform child in _transform.children) child.gameObject.Gather(all);
		}
		internal bool Deliver(string m, object v, bool hasArg) {
			if (destroyed || !activeInHierarchy) return false;
			bool got = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) got |= Messages.Call(c, m, v, hasArg);
			return got;
		}
		void NoReceiver(bool got, string m, SendMessageOptions o) {
			if (!got && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + m + " has no receiver! (" + name + ")");
		}

		// The first active scene object with that name.
		public static GameObject Find(string name) {
			// A name containing '/' is compared as a whole here. Unity treats such a name as a
			// path through the hierarchy.
			foreach (GameObject go in EngineHost.scene) if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
