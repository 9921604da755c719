// Stand-in for iTween (the tweening library): a small working replacement. Each tween is an iTween
// component on the tweened object that advances every frame and removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInSine, easeOutSine, easeInOutSine, easeInBack, easeOutBack, easeOutExpo }

	enum Kind { Value, Move, Scale, Shake }

	Kind kind;
	Hashtable args;
	float time, elapsed;
	bool started, isLocal, realTime;
	float lastRealTime;
	EaseType ease = EaseType.easeOutExpo;
	object fromValue, toValue;   // float or Vector3 (ValueTo)
	Vector3 start, end, shakeAmount;    // Move/Scale: start and end; Shake: origin and amount
	bool[] useAxis;              // MoveTo with x/y/z: only those axes move

	// --- The calls the game makes ---

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// Tweens from "from" to "to" (float or Vector3), sending each value to onupdate.
	public static void ValueTo(GameObject target, Hashtable args) {
		iTween t = Launch(target, args, Kind.Value);
		t.fromValue = args["from"];
		t.toValue = args["to"];
	}

	// Moves to "position" (a Vector3) or to the given x/y/z, in world space unless islocal
	// ("space" is for the By tweens and is not read here, as in iTween).
	public static void MoveTo(GameObject target, Hashtable args) {
		iTween t = Launch(target, args, Kind.Move);
		t.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		t.useAxis = new bool[] { args.Contains("x"), args.Contains("y"), args.Contains("z") };
		if (args.Contains("position")) {
			t.end = (Vector3)args["position"];
			t.useAxis = new bool[] { true, true, true };
		} else t.end = new Vector3(Num(args, "x", 0f), Num(args, "y", 0f), Num(args, "z", 0f));
	}

	// Scales to "scale" (Vector3, or a number for all axes).
	public static void ScaleTo(GameObject target, Hashtable args) {
		iTween t = Launch(target, args, Kind.Scale);
		t.end = ScaleArg(args);
	}


	// Shakes the world position by up to x/y/z on each axis, fading out, then puts it back.
	public static void ShakePosition(GameObject target, Hashtable args) {
		iTween t = Launch(target, args, Kind.Shake);
		t.shakeAmount = new Vector3(Num(args, "x", 0f), Num(args, "y", 0f), Num(args, "z", 0f));
	}

	// Stops every tween on the object, without callbacks.
	public static void Stop(GameObject target) {
		foreach (iTween t in target.GetComponents<iTween>()) t.Dispose();
	}

	// --- The tween itself ---

	static iTween Launch(GameObject target, Hashtable args, Kind kind) {
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = (Hashtable)args.Clone();
		t.time = Num(args, "time", 1f);
		t.elapsed = -Num(args, "delay", 0f);
		t.realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		t.lastRealTime = Time.realtimeSinceStartup;
		if (args.Contains("easetype")) {
			object e = args["easetype"];
			t.ease = e is EaseType ? (EaseType)e : (EaseType)Enum.Parse(typeof(EaseType), e.ToString(), true);
		}
		return t;
	}

	void Update() {
		float now = Time.realtimeSinceStartup;
		elapsed += realTime ? now - lastRealTime : Time.deltaTime;
		lastRealTime = now;
		if (elapsed < 0f) return;
		if (!started) Begin();
		float percentage = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(percentage);
		if (kind == Kind.Value) Callback("onupdate", CurrentValue(percentage));
		if (percentage >= 1f) {
			Dispose();
			Callback("oncomplete", null);
		}
	}

	// Starts after the delay: a newer move, scale or shake replaces the same kind already running on the object.
	void Begin() {
		started = true;
		if (kind != Kind.Value)
			foreach (iTween other in GetComponents<iTween>())
				if (other != this && other.started && other.kind == kind && other.enabled) other.Dispose();
		Transform tr = transform;
		if (kind == Kind.Move) {
			start = isLocal ? tr.localPosition : tr.position;
			end = new Vector3(useAxis[0] ? end.x : start.x, useAxis[1] ? end.y : start.y, useAxis[2] ? end.z : start.z);
		} else if (kind == Kind.Scale) start = tr.localScale;
		else if (kind == Kind.Shake) start = tr.position;
		Callback("onstart", null);
	}

	void Apply(float percentage) {
		Transform tr = transform;
		float k = Ease(ease, percentage);
		if (kind == Kind.Move) {
			Vector3 p = start + (end - start) * k;
			if (isLocal) tr.localPosition = p; else tr.position = p;
		} else if (kind == Kind.Scale) tr.localScale = start + (end - start) * k;
		else if (kind == Kind.Shake) {
			float fade = 1f - percentage;
			tr.position = percentage >= 1f ? start : start + new Vector3(
				UnityEngine.Random.Range(-shakeAmount.x, shakeAmount.x) * fade, UnityEngine.Random.Range(-shakeAmount.y, shakeAmount.y) * fade, UnityEngine.Random.Range(-shakeAmount.z, shakeAmount.z) * fade);
		}
	}

	object CurrentValue(float percentage) {
		float k = Ease(ease, percentage);
		if (fromValue is Vector3) return (Vector3)fromValue + ((Vector3)toValue - (Vector3)fromValue) * k;
		float a = Convert.ToSingle(fromValue), b = Convert.ToSingle(toValue);
		return a + (b - a) * k;
	}

	// Sends the named callback to its target (the tweened object when none is given).
	void Callback(string name, object param) {
		if (!args.Contains(name)) return;
		GameObject target = args.Contains(name + "target") ? (GameObject)args[name + "target"] : gameObject;
		if (target == null) return;
		if (param == null) target.SendMessage((string)args[name], SendMessageOptions.DontRequireReceiver);
		else target.SendMessage((string)args[name], param, SendMessageOptions.DontRequireReceiver);
	}

	void Dispose() {
		enabled = false;
		Destroy(this);
	}

	static float Ease(EaseType type, float t) {
		const float s = 1.70158f;
		switch (type) {
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return 0.5f - 0.5f * Mathf.Cos(t * Mathf.PI);
			case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
			case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			default: return t;
		}
	}

	static float Num(Hashtable args, string key, float fallback) {
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	static Vector3 ScaleArg(Hashtable args) {
		object s = args["scale"];
		return s is Vector3 ? (Vector3)s : Vector3.one * Convert.ToSingle(s);
	}
}
