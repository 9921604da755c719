// Stand-in for Unity's script attributes (UnityEngine). RequireComponent is honoured by AddComponent;
// SerializeField by Instantiate; ExecuteInEditMode is an editor hint and does nothing.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
