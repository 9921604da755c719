// Stand-in for Unity's Component and Behaviour (UnityEngine): the parts attached to a GameObject, with
// the old Unity 4 shortcuts and the GameObject's lookups and messages.

namespace UnityEngine {
	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started, enableSent;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		/// <summary>
		/// An undefined tag simply compares unequal here, whereas Unity reports that the tag is not
		/// defined.
		/// </summary>
		public bool CompareTag(string tag) { return go.tag == tag; }
		internal virtual bool IsEnabled { get { return true; } }

		public AudioSource audio { get { return go.audio; } }
		public Collider collider { get { return go.collider; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { go.BroadcastMessage(methodName, value, options); }
	}

	public class Behaviour : Component {
		internal bool enabledField = true;
		internal override bool IsEnabled { get { return enabledField; } }
		public bool enabled {
			get { return enabledField; }
			set {
				if (enabledField == value) return;
				enabledField = value;
				EngineHost.EnabledChanged(this);
			}
		}
	}
}
