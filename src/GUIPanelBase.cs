using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every menu and HUD panel: shows and hides the panel's object. Showing refreshes the
/// panel (UpdatePanelInfo) and then calls OnActivate; hiding calls OnDeactivate first. Hiding a
/// panel that is already hidden does nothing.
/// </summary>
public class GUIPanelBase : MonoBehaviour {
	/// <summary>
	/// How long a show or hide animation lasts, in real seconds. GUIManager locks its buttons that
	/// long.
	/// </summary>
	public float duration = 0.5f;

	// Counted in real time, so a paused game (time scale 0) does not hold the pause panel's animation.
	private float animationEndTime;
	// Counts Activate and Deactivate calls, so a delayed one gives way to any call made after it.
	private int switchCount;
	private bool initialized;

	// Delays run here, since a coroutine cannot run on a hidden panel.
	private static DelayRunner delayRunner;
	private class DelayRunner : MonoBehaviour {
	}

	/// <summary>
	/// False while a show or hide animation runs.
	/// </summary>
	public bool animationFinished {
		get { return Time.realtimeSinceStartup >= animationEndTime; }
	}

	void Awake() {
		InitOnce();
	}

	/// <summary>
	/// Runs once, when the panel first wakes (or first shows, if its parent is hidden then).
	/// </summary>
	public virtual void Init() {
	}

	protected virtual void UpdatePanelInfo() {
	}

	protected virtual void OnActivate() {
	}

	protected virtual void OnDeactivate() {
	}

	public void Activate() {
		Activate(0f);
	}

	public void Activate(float delay) {
		Switch(true, delay);
	}

	public void Deactivate() {
		Deactivate(0f);
	}

	public void Deactivate(float delay) {
		Switch(false, delay);
	}

	void InitOnce() {
		if (!initialized) {
			initialized = true;
			Init();
		}
	}

	void Switch(bool show, float delay) {
		switchCount++;
		if (delay <= 0f) {
			SwitchNow(show);
			return;
		}
		if (delayRunner == null) {
			delayRunner = new GameObject("GUIPanelBase Delays").AddComponent<DelayRunner>();
		}
		delayRunner.StartCoroutine(SwitchAfter(show, delay, switchCount));
	}

	IEnumerator SwitchAfter(bool show, float delay, int count) {
		float end = Time.realtimeSinceStartup + delay;
		while (Time.realtimeSinceStartup < end) {
			yield return null;
		}
		// A later call, or the panel's destruction, cancels this one.
		if (this != null && count == switchCount) {
			SwitchNow(show);
		}
	}

	void SwitchNow(bool show) {
		if (show) {
			gameObject.SetActive(true);
			InitOnce();
			animationEndTime = Time.realtimeSinceStartup + duration;
			UpdatePanelInfo();
			OnActivate();
		} else if (gameObject.activeSelf) {
			animationEndTime = Time.realtimeSinceStartup + duration;
			OnDeactivate();
			gameObject.SetActive(false);
		}
	}
}
