// Stand-in for Unity's Transform (UnityEngine): plain hierarchy with local and world position, rotation and
// scale; Translate, Rotate, LookAt, direction and point conversions, children enumeration. No rendering.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { World }

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform() { }

		// The world position, rotation and scale stay.
		public Transform parent { get { return _parent; } set { SetParent(value); } }
		void SetParent(Transform parent) {
			if (parent == _parent) return;
			for (Transform p = parent; p != null; p = p._parent)
				if (p == this) { Debug.LogError("Cannot make " + name + " a child of itself."); return; }
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = go.activeInHierarchy;
			if (_parent != null) _parent.children.Remove(this);
			_parent = parent;
			if (parent != null) parent.children.Add(this);
			position = pos;
			rotation = rot;
			Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
			localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			if (was != go.activeInHierarchy) EngineHost.HierarchyActiveChanged(go, !was);
		}
		internal void AttachSilently(Transform parent) { _parent = parent; parent.children.Add(this); }
		internal void DetachSilently() { if (_parent != null) _parent.children.Remove(this); _parent = null; }
		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Iterates a copy of the child list, so reparenting during a loop does not disturb it.
		/// Unity walks the live list by index, where such changes shift or skip children.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public bool IsChildOf(Transform parent) {
			for (Transform t = this; t != null; t = t._parent) if (t == parent) return true;
			return false;
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>
		/// Applies lossyScale, then rotation, then position. Unity uses the full local-to-world
		/// matrix, so the results differ for a rotated child under a non-uniformly scaled parent,
		/// where Unity's result is skewed.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		// In the transform's own space, as Unity's default.
		public void Translate(Vector3 translation) { position += TransformDirection(translation); }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}
}
