using UnityEngine;

/// <summary>
/// Keeps the components of its own object that scripts reach every frame, fetched on first use
/// instead of looked up each time. A missing component is looked up again on the next use.
/// </summary>
public class OptimizedGameObject : MonoBehaviour {
	private Transform _cachedTransform;
	private PoolManaged _cachedPoolManaged;
	private FiniteStateMachine _cachedFSM;
	private Animation _cachedAnimation;
	private Camera _cachedCamera;

	public Transform cachedTransform {
		get {
			if (_cachedTransform == null) {
				_cachedTransform = transform;
			}
			return _cachedTransform;
		}
	}

	public PoolManaged cachedPoolManaged {
		get {
			if (_cachedPoolManaged == null) {
				_cachedPoolManaged = GetComponent<PoolManaged>();
			}
			return _cachedPoolManaged;
		}
	}

	public FiniteStateMachine cachedFSM {
		get {
			if (_cachedFSM == null) {
				_cachedFSM = GetComponent<FiniteStateMachine>();
			}
			return _cachedFSM;
		}
	}

	public Animation cachedAnimation {
		get {
			if (_cachedAnimation == null) {
				_cachedAnimation = GetComponent<Animation>();
			}
			return _cachedAnimation;
		}
	}

	public Camera cachedCamera {
		get {
			if (_cachedCamera == null) {
				_cachedCamera = GetComponent<Camera>();
			}
			return _cachedCamera;
		}
	}
}
