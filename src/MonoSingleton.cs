using UnityEngine;

/// <summary>
/// One live object of T per scene, reached through Instance. Instance finds the object in the scene,
/// or makes one on a new GameObject when there is none. Init runs once on the object that becomes
/// the instance: on its Awake, or on first Instance use when T declares its own Awake (that hides
/// this one). A destroyed instance compares equal to null, so the next scene's object takes over.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
	private static T _instance;
	private bool initialized;

	public static T Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<T>();
				if (_instance == null) {
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				_instance.InitOnce();
			}
			return _instance;
		}
	}

	void Awake() {
		// A second object while the instance lives is left alone and never initialized.
		if (_instance == null) {
			_instance = (T)this;
		}
		if (_instance == this) {
			InitOnce();
		}
	}

	void InitOnce() {
		if (!initialized) {
			initialized = true;
			Init();
		}
	}

	/// <summary>
	/// Called once when this object becomes the instance; Instance already returns it.
	/// </summary>
	public virtual void Init() {
	}
}
