// Stand-in for NGUI's UICamera: turns the host's touches (Input.touches) into OnPress on `fallThrough`; no widget hit tests.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour {
	public class MouseOrTouch {
		public Vector2 pos;
	}

	// Receives the presses that hit no widget (here: every press).
	public static GameObject fallThrough;
	public static Vector2 lastTouchPosition;
	public static int currentTouchID = -1;

	static readonly List<UICamera> list = new List<UICamera>();
	static readonly Dictionary<int, MouseOrTouch> touches = new Dictionary<int, MouseOrTouch>();

	// Touches held down now (a released one no longer counts while its OnPress(false) is sent).
	public static int touchCount { get { return touches.Count; } }

	public static MouseOrTouch GetTouch(int id) {
		MouseOrTouch t;
		return touches.TryGetValue(id, out t) ? t : new MouseOrTouch();
	}

	// Cameras destroyed without messages (an engine reset) are forgotten, with the touches they held.
	void OnEnable() { list.RemoveAll(c => c == null); if (list.Count == 0) touches.Clear(); list.Add(this); }

	// With no UICamera left (the scene is gone) the held touches are forgotten.
	void OnDisable() { list.Remove(this); if (list.Count == 0) touches.Clear(); }

	// Only the first enabled UICamera handles input, once a frame.
	void Update() {
		if (list.Count == 0 || list[0] != this) return;
		foreach (Touch touch in Input.touches) {
			currentTouchID = touch.fingerId;
			lastTouchPosition = touch.position;
			bool up = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
			MouseOrTouch t;
			bool known = touches.TryGetValue(touch.fingerId, out t);
			if (!known && up) continue;
			if (!known) { t = new MouseOrTouch(); touches[touch.fingerId] = t; }
			t.pos = touch.position;
			if (touch.phase == TouchPhase.Began || !known) Notify(true);
			if (up) {
				touches.Remove(touch.fingerId);
				Notify(false);
			}
		}
	}

	static void Notify(bool isDown) {
		if (fallThrough != null) fallThrough.SendMessage("OnPress", isDown, SendMessageOptions.DontRequireReceiver);
	}
}
